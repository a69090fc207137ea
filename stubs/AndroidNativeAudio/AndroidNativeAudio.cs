// Stand-in for the Android Native Audio plug-in (sounds played by Android's SoundPool): nothing is played;
// load hands out a new sound id for each file, as the plug-in does.
using System.Collections.Generic;

public static class AndroidNativeAudio
{
	public static readonly List<string> Loaded = new List<string>();

	public static void makePool(int maxStreams)
	{
	}

	public static int load(string audioFile)
	{
		Loaded.Add(audioFile);
		return Loaded.Count;
	}
}
