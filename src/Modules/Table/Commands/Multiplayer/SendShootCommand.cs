/*
 * Hands the injected strike parameter string unchanged to TableService.SendShoot. The string is
 * not parsed or checked by this command.
 */
using strange.extensions.command.impl;
using Assets.Scripts.Billiards.Modules.Table.Multiplayer.Socket;
using Assets.Scripts.Billiards.Modules.Table.Services;

namespace Assets.Scripts.Billiards.Modules.Table.Commands.Multiplayer
{
	public class SendShootCommand : Command
	{
		public SendShootCommand()
		{
		}

		[Inject]
		public TableService TableService { get; set; }

		[Inject]
		public string StrikeParams{ get; set; }

		public override void Execute()
		{
			TableService.SendShoot(StrikeParams);
		}
	}
}
