/*
 * Clears the highlighted target ball by setting TableModel.TargetedBall to -1, the same value the
 * logic-status handling uses when no ball is targeted.
 */
using strange.extensions.command.impl;
using Assets.Scripts.Billiards.Modules.Table.Multiplayer.Socket;
using Assets.Scripts.Billiards.Modules.Table.Model;

namespace Assets.Scripts.Billiards.Modules.Table.Commands.Multiplayer
{
	public class HideHelpIconNextBallCommand : Command
	{
		public HideHelpIconNextBallCommand()
		{
		}

		[Inject]
		public TableModel TableModel { get; set; }

		public override void Execute()
		{
			TableModel.TargetedBall.Value = -1;
		}
	}
}
