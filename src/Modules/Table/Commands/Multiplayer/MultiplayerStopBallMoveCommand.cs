/*
 * Reads the ball logic from PhysicsEngine.GetBallLogic and passes it straight to
 * TableService.SendBallLogic, so what is sent is the physics state at the moment the command
 * executes.
 */
using strange.extensions.command.impl;
using Assets.Scripts.Billiards.Modules.Table.Multiplayer.Socket;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.Services;

namespace Assets.Scripts.Billiards.Modules.Table.Commands.Multiplayer
{
	public class MultiplayerStopBallMoveCommand : Command
	{
		public MultiplayerStopBallMoveCommand()
		{
		}

		[Inject]
		public PhysicsEngine PhysicsEngine { get; set; }

		[Inject]
		public TableService TableService { get; set; }

		public override void Execute()
		{
			TableService.SendBallLogic(PhysicsEngine.GetBallLogic());
		}
	}
}
