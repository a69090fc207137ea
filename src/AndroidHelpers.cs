/*
 * Asks Android, through Unity's Java bridge, whether a package with the given name is installed,
 * by scanning the package manager's list of installed packages.
 */
using UnityEngine;


public class AndroidHelpers
{
	public static bool CheckAppIsInstalled(string package)
	{
		AndroidJavaClass unityPlayerClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");

		AndroidJavaObject activity = unityPlayerClass.GetStatic<AndroidJavaObject> ("currentActivity");
		AndroidJavaObject packageManager = activity.Call<AndroidJavaObject> ("getPackageManager");
		// The flags argument 0 asks for plain package info; the returned Java List is read through
		// its size and get methods.
		AndroidJavaObject activityList = packageManager.Call<AndroidJavaObject> ("getInstalledPackages", 0);
		int numActivities = activityList.Call<int> ("size");

		for (int i = 0; i < numActivities; i++)
		{
			AndroidJavaObject applicationInfo = activityList.Call<AndroidJavaObject> ("get", i);
			string packageName = applicationInfo.Get<string> ("packageName");
			if (packageName.CompareTo (package) == 0)
				return true;
		}

		return false;
	}
}
