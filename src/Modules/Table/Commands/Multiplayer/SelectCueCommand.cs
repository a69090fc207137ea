/*
 * Tells TableService to send a player-profile-updated message. Nothing about the selected cue is
 * passed in this call.
 */
using strange.extensions.command.impl;
using Assets.Scripts.Billiards.Modules.Table.Multiplayer.Socket;
using Assets.Scripts.Billiards.Modules.Table.Services;

namespace Assets.Scripts.Billiards.Modules.Table.Commands.Multiplayer
{
	public class SelectCueCommand : Command
	{
		public SelectCueCommand()
		{
		}

		[Inject]
		public TableService TableService { get; set; }

		public override void Execute()
		{
			TableService.SendPlayerProfileUpdated();
		}
	}
}
