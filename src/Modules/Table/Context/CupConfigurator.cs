/*
 * Sends five table gameplay signals to one shared command, RaportGameplayStatusUpdateCommand. Each
 * binding goes through the inherited AddComandBinding helper. As a result, eliminations, ball
 * updates for either side, turn starts and ball-position messages all lead to the same status
 * report.
 */
namespace Assets.Scripts.Billiards.Modules.Table.Context {
	using Billiards.App.Context;
	using Billiards.Modules.Lobby.Cup.Commands;
	using Billiards.Modules.Table.Signals;
	using strange.extensions.context.impl;

	public class CupConfigurator: AbstractContextConfigurator {
		public override void MapBindings(MVCSContext context) {
			AddComandBinding<BallEliminatedSignal, RaportGameplayStatusUpdateCommand>(context);
			AddComandBinding<PlayerBallUpdatedSignal, RaportGameplayStatusUpdateCommand>(context);
			AddComandBinding<OpponentBallUpdateSignal, RaportGameplayStatusUpdateCommand>(context);
			AddComandBinding<StartTurnSignal, RaportGameplayStatusUpdateCommand>(context);
			AddComandBinding<BallsPositionSignal, RaportGameplayStatusUpdateCommand>(context);
		}
	}
}
