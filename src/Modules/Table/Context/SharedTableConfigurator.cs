/*
 * Maps everything every table context shares, whatever the game mode. That covers the table, aim,
 * cue, input and physics models as singletons, the table signals, and the base commands for
 * shooting, ball motion, connection problems, concede and input toggling. The AfterShootSignal and
 * TableContextStartSignal bindings made here are the ones that other configurators extend with
 * GetBinding. Those configurators therefore depend on this one having run first.
 */
namespace Assets.Scripts.Billiards.Modules.Table.Context {
	using Assets.Scripts.Billiards.App.Signals;
	using Billiards.App.Context;
	using Billiards.Modules.Settings;
	using Billiards.Modules.Table.Commands.Shared;
	using Billiards.Modules.Table.Model;
	using Billiards.Modules.Table.Signals;
	using strange.extensions.context.impl;

	public class SharedTableConfigurator: AbstractContextConfigurator {
		public override void MapBindings(MVCSContext context) {
			// ToSingleton means every class that injects one of these models shares the same
			// instance, so state written by one command is what every view and command of the
			// context reads.
			context.injectionBinder.Bind<TableModel>().ToSingleton();
			context.injectionBinder.Bind<StateInTable>().ToSingleton();
			context.injectionBinder.Bind<RullerModel>().ToSingleton();
			context.injectionBinder.Bind<PowerUpModel>().ToSingleton();
			context.injectionBinder.Bind<StrengthMetterModel>().ToSingleton();
			context.injectionBinder.Bind<InputEnabledModel>().ToSingleton();
			context.injectionBinder.Bind<PreciseAimingModel>().ToSingleton();
			context.injectionBinder.Bind<SpinAimModel>().ToSingleton();
			context.injectionBinder.Bind<DragModel>().ToSingleton();
			context.injectionBinder.Bind<PreciseAimingScrollModel>().ToSingleton();
			// The physics engine is a singleton too, so every shot and simulation in the context
			// goes through one engine instance.
			context.injectionBinder.Bind<PhysicsEngine>().ToSingleton();
			context.injectionBinder.Bind<CueModel>().ToSingleton();
			context.injectionBinder.Bind<AimAssistModel>().ToSingleton();
			context.injectionBinder.Bind<FirstNotificationModel>().ToSingleton();
			// Signal singletons are mapped before the command bindings below, so classes that
			// inject a signal and the commands it triggers share that one instance.
			BindTableSignals(context);

			// Injection points must use the name "AllBalls" to get this collection.
			context.injectionBinder.Bind<BallsCollection>().ToSingleton().ToName("AllBalls");

			// Each of these Bind calls creates a new command binding. Other configurators can add
			// to one with GetBinding but can't create a second.
			context.commandBinder.Bind<MakeShootSignal>().To<MakeShootCommand>();
			// MultiplayerConfigurator and Pool9BallConfigurator both append commands to this
			// binding. AfterShootCommand is the one that runs in every mode.
			context.commandBinder.Bind<AfterShootSignal>().To<AfterShootCommand>();
			context.commandBinder.Bind<BallMoveStopSignal>().To<StopBallMoveCommand>();
			context.commandBinder.Bind<BallMoveStartSignal>().To<StartBallMoveCommand>();
			context.commandBinder.Bind<CupConnectionIssueSignal>().To<CupConnectionIssueCommand>();
			context.commandBinder.Bind<TableConnectionIssueSignal>().To<TableConnectionIssueCommand>();
			// MultiplayerConfigurator appends its own sound mapping to this binding.
			context.commandBinder.Bind<TableContextStartSignal>().To<MapSharedTableSoundsCommand>();
			// Settings are closed before the concede question is shown. The concede itself happens
			// only when ConcedeConfirmedSignal is dispatched.
			context.commandBinder.Bind<ShowConcedeWindowSignal>().To<CloseSettingsCommand>().To<ShowConcedeQuestionCommand>();
			context.commandBinder.Bind<ConcedeConfirmedSignal>().To<ConcedeCommand>();
			context.commandBinder.Bind<DisableTableInputSignal>().To<DisableInputCommand>();
			context.commandBinder.Bind<EnableTableInputSignal>().To<EnableInputCommand>();
			context.commandBinder.Bind<ChangeMyCueSignal>().To<ChangeMyCueCommand>();
		}

		private void BindTableSignals(MVCSContext context) {
			// Every signal gets one shared instance per context, so a dispatch from any sender
			// reaches every listener and every command bound to that signal.
			context.injectionBinder.Bind<TableContextStartSignal>().ToSingleton();
			context.injectionBinder.Bind<TableInitializedSignal>().ToSingleton();
			context.injectionBinder.Bind<TableStartSignal>().ToSingleton();
			context.injectionBinder.Bind<SimulationStartSignal>().ToSingleton();
			context.injectionBinder.Bind<SimulationStopSignal>().ToSingleton();
			context.injectionBinder.Bind<ShootSignal>().ToSingleton();
			context.injectionBinder.Bind<AfterShootSignal>().ToSingleton();
			context.injectionBinder.Bind<MoveStartSignal>().ToSingleton();
			context.injectionBinder.Bind<MoveEndSignal>().ToSingleton();
			context.injectionBinder.Bind<ResetSignal>().ToSingleton();
			context.injectionBinder.Bind<BallPocketedSignal>().ToSingleton();
			context.injectionBinder.Bind<BallMovedToTableSignal>().ToSingleton();
			context.injectionBinder.Bind<MoveBallToTableSignal>().ToSingleton();
			context.injectionBinder.Bind<GhostBallCollidedSignal>().ToSingleton();
			context.injectionBinder.Bind<GhostBandCollidedSignal>().ToSingleton();
			context.injectionBinder.Bind<BallMoveStartSignal>().ToSingleton();
			context.injectionBinder.Bind<BallMoveStopSignal>().ToSingleton();
			context.injectionBinder.Bind<BallEliminatedSignal>().ToSingleton();
			context.injectionBinder.Bind<BallsPositionImportedSignal>().ToSingleton();
			context.injectionBinder.Bind<PlayerTurnSignal>().ToSingleton();
			context.injectionBinder.Bind<PlayerBallUpdatedSignal>().ToSingleton();
			context.injectionBinder.Bind<OpponentBallUpdateSignal>().ToSingleton();
			context.injectionBinder.Bind<TimeoutSignal>().ToSingleton();
			context.injectionBinder.Bind<PositionBallSignal>().ToSingleton();
			// CupConfigurator and MultiplayerConfigurator both bind commands to this signal, and
			// the multiplayer binding fires only once.
			context.injectionBinder.Bind<BallsPositionSignal>().ToSingleton();
			context.injectionBinder.Bind<LogicStatusSignal>().ToSingleton();
			context.injectionBinder.Bind<SnookerFaulSignal>().ToSingleton();
			context.injectionBinder.Bind<MoveBallToRailSignal>().ToSingleton();
			context.injectionBinder.Bind<ReturnBallToTableSignal>().ToSingleton();
			context.injectionBinder.Bind<NotificationSignal>().ToSingleton();
			context.injectionBinder.Bind<BlackBallPickColorSignal>().ToSingleton();
			context.injectionBinder.Bind<AnsweredSignal>().ToSingleton();
			context.injectionBinder.Bind<AfterBallNominationSignal>().ToSingleton();
			context.injectionBinder.Bind<PushoutSignal>().ToSingleton();
			context.injectionBinder.Bind<AfterPushoutSignal>().ToSingleton();
			context.injectionBinder.Bind<LaserSightSelected>().ToSingleton();
			context.injectionBinder.Bind<PowerShotSelected>().ToSingleton();
			context.injectionBinder.Bind<MegaSpinSelected>().ToSingleton();
			context.injectionBinder.Bind<BallColidedSignal>().ToSingleton();
			context.injectionBinder.Bind<LowTimeSignal>().ToSingleton();
		}
	}
}
