// The host's part of the game, what Unity does: makes the boot scene's root object (the root context view, which
// starts the game, and the net updater, which polls the game server each frame), joins the game-server stand-in to
// standard input and output, and runs the engine's frames, a second of game time after each line, until the input ends.
// An input line is one server message, "<service> <message_id> <json>" (service: gamestate, table or cup);
// each message the game sends is printed as "-> <service> <message_id> <json>".
using System;
using Assets.Scripts.Billiards.App;
using Assets.Scripts.Billiards.App.Components;
using Gamedesire.SGS;
using UnityEngine;

static class Program
{
	static void Main()
	{
		SocialClientWrapper.MessageSent += message => Console.WriteLine("-> " + message);

		GameObject boot = new GameObject("Boot");
		boot.AddComponent<RootContextView>();
		boot.AddComponent<NetUpdater>();
		Host.Run(60);

		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] parts = line.Split(new[] { ' ' }, 3);
			if (parts.Length < 2)
			{
				continue;
			}
			SocialClientWrapper.Feed(parts[0], parts[1], parts.Length > 2 ? parts[2] : "");
			Host.Run(60);
		}
		Host.Run(120);
	}
}
