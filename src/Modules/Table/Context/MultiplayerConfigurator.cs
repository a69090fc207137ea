/*
 * Sets up the table context for online play. It maps the drag policy, then services, models and
 * signals as one shared instance per context, and finally connects signals to command chains. The
 * command chains cover table start, shooting, turn changes, rematches, game results, power-ups and
 * cue selection. Two of those bindings extend signals bound elsewhere, so SharedTableConfigurator
 * has to map its bindings first.
 */
namespace Assets.Scripts.Billiards.Modules.Table.Context {

	using Billiards.App.Analytics.Commands;
	using Billiards.App.Analytics.Signals;
	using Billiards.App.Commands;
	using Billiards.App.Context;
	using Billiards.App.Signals;
	using Billiards.App.WindowManager;
	using Billiards.Modules.Table.Chat;
	using Billiards.Modules.Table.Commands.Multiplayer;
	using Billiards.Modules.Table.Model;
	using Billiards.Modules.Table.Multiplayer.PlayerAvatar.PlayerInformation;
	using Billiards.Modules.Table.Services;
	using Billiards.Modules.Table.Signals;
	using strange.extensions.context.impl;

	public class MultiplayerConfigurator: AbstractContextConfigurator {
		public override void MapBindings(MVCSContext context) {
			// Because there is no ToSingleton, every class that injects IDragPolicy gets its own
			// new MultiplayerDragPolicy instance.
			context.injectionBinder.Bind<IDragPolicy>().To<MultiplayerDragPolicy>();

			// Helpers run in this order: services, models, signals, then commands.
			BindServices(context);
			BindModels(context);
			BindSignals(context);
			BindCommands(context);
		}

		private void BindServices(MVCSContext context) {
			context.injectionBinder.Bind<TableService>().ToSingleton();
		}

		private void BindModels(MVCSContext context) {
			context.injectionBinder.Bind<ChatModel>().ToSingleton();
			// The player and the opponent each get their own singleton of the same type. An
			// injection point has to ask for "PlayerAvatarModel" or "OpponentAvatarModel" by name
			// to get the right one.
			context.injectionBinder.Bind<PlayerInformationModel>().ToSingleton().ToName("PlayerAvatarModel");
			context.injectionBinder.Bind<PlayerInformationModel>().ToSingleton().ToName("OpponentAvatarModel");
			context.injectionBinder.Bind<PocketDeclarationModel>().ToSingleton();
			context.injectionBinder.Bind<GameResultsModel>().ToSingleton();
			// Same named-singleton pattern as the avatar models: the player's results and the
			// opponent's results are two separate instances, picked by name.
			context.injectionBinder.Bind<PlayerGameResultsModel>().ToSingleton().ToName("PlayerResultsModel");
			context.injectionBinder.Bind<PlayerGameResultsModel>().ToSingleton().ToName("OpponentResultsModel");
		}

		private void BindSignals(MVCSContext context) {
			context.injectionBinder.Bind<DisplayChatMessage>().ToSingleton();
			context.injectionBinder.Bind<RematchResponseSignal>().ToSingleton();
			context.injectionBinder.Bind<OpponentLeftTableSignal>().ToSingleton();
			context.injectionBinder.Bind<OpponentRequestedRematchSignal>().ToSingleton();
			context.injectionBinder.Bind<RematchSuccededSignal>().ToSingleton();
			context.injectionBinder.Bind<RematchRequestedSignal>().ToSingleton();
			context.injectionBinder.Bind<ParseGameResultsSignal>().ToSingleton();
			context.injectionBinder.Bind<PrepareEndGameSummarySignal>().ToSingleton();
			context.injectionBinder.Bind<ShowResultsScreenSignal>().ToSingleton();
			context.injectionBinder.Bind<PlayResultsSoundSignal>().ToSingleton();
			context.injectionBinder.Bind<PlayLevelUpSoundSignal>().ToSingleton();
			context.injectionBinder.Bind<PlayerConcedeSignal>().ToSingleton();
			context.injectionBinder.Bind<EndTurnSignal>().ToSingleton();
			context.injectionBinder.Bind<HideConcedeSignal>().ToSingleton();
		}

		private void BindCommands(MVCSContext context) {
			// Once removes this binding after its first dispatch. Only the first
			// BallsPositionSignal builds the table; later ones still reach any other commands
			// bound to the signal.
			context.commandBinder.Bind<BallsPositionSignal>().To<CreateMultiplayerTableCommand>().Once();
			// On table start, the multiplayer start command runs first, then the game state is
			// requested, then game status is handled. These commands run in the default parallel
			// mode, not InSequence.
			context.commandBinder.Bind<TableStartSignal>().To<MultiplayerTableStartCommand>().To<GetGameStateCommand>().To<GameStatusCommand>();
			context.commandBinder.Bind<ShootSignal>().To<SendShootCommand>();
			context.commandBinder.Bind<SimulationStopSignal>().To<MultiplayerStopBallMoveCommand>();
			context.commandBinder.Bind<EndTurnSignal>().To<EndTurnCommand>();
			// On each turn start, the chain checks whose turn it is, checks the cue in use, stops
			// the simulation, and closes open windows when it is this player's turn.
			context.commandBinder.Bind<StartTurnSignal>().To<CheckIsMyTurnCommand>().To<CheckActuallCueCommand>().To<MultiplayerSimulationStopCommand>().To<CloseAllWindowsOnMyTurnCommand>();
			context.commandBinder.Bind<RematchResponseSignal>().To<CheckRematchStatusCommand>();
			context.commandBinder.Bind<BallsPositionImportedSignal>().To<AfterBallsPositionUpdateCommand>();
			// GetBinding adds to the AfterShootSignal binding made in SharedTableConfigurator
			// rather than creating a new one. That binding must already exist when this line runs.
			context.commandBinder.GetBinding<AfterShootSignal>().To<MultiplayerAfterShootCommand>();
			context.commandBinder.Bind<TimeoutSignal>().To<TimeoutCommand>();
			context.commandBinder.Bind<LogicStatusSignal>().To<HandleLogicStatusCommand>();
			context.commandBinder.Bind<RematchRequestedSignal>().To<TryRematchCommand>();
			context.commandBinder.Bind<AnsweredSignal>().To<OnAnswerCommand>();
			context.commandBinder.Bind<AfterBallNominationSignal>().To<AfterBallNominationCommand>();
			// This is the only chain here marked InSequence. Each command waits for the previous
			// one to finish, even a retained one, so game status is handled only after the results
			// are parsed and the game-ended step is done.
			context.commandBinder.Bind<ParseGameResultsSignal>().InSequence().To<ParseGameResultsCommand>().To<OnMultiplayerGameEndedCommand>().To<GameStatusCommand>();
			context.commandBinder.Bind<ParseGamestateGameResultsSignal>().To<ParseGamestateGameResultsCommand>().To<UpdatePlayerInformationModelCommand>();
			context.commandBinder.Bind<PrepareEndGameSummarySignal>().To<PrepareEndGameSummaryCommand>();
			context.commandBinder.Bind<ShowPendingAchievementsScreenSignal>().To<ShowPendingAchievementsScreenCommand>();
			context.commandBinder.Bind<ShowResultsScreenSignal>().To<ShowResultsScreenCommand>();
			context.commandBinder.Bind<LaserSightSelected>().To<ActivateLaserSightCommand>();
			context.commandBinder.Bind<MegaSpinSelected>().To<ActivateMegaSpinCommand>();
			context.commandBinder.Bind<PowerShotSelected>().To<ActivatePowerShotCommand>();
			context.commandBinder.Bind<OnTrickUsed>().To<Billiards.App.Commands.MessageHandlingCommands.OnTrickUsedCommand>();
			context.commandBinder.Bind<ChangeOpponentCueSignal>().To<Commands.Multiplayer.Cue.ChangeOpponentCueCommand>();
			// These two cue-parsing bindings go through the inherited helper instead of calling
			// commandBinder directly.
			AddComandBinding<ParsePlayerProfileSignal, Commands.Multiplayer.Cue.ParseOpponentActuallCueCommand>(context);
			AddComandBinding<ParsePlayerInfoSignal, Commands.Multiplayer.Cue.ParseMyActuallCueCommand>(context);
			context.commandBinder.Bind<PlayerProfileUpdatedSignal>().To<GetOpponentPlayerProfileCommand>();
			context.commandBinder.Bind<OnSelectCueMessageSignal>().To<SelectCueCommand>();
			context.commandBinder.Bind<OnBuyCueMessageSignal>().To<BuyCueCommand>();
			// Adds the multiplayer sound mapping to the TableContextStartSignal binding that
			// SharedTableConfigurator creates with MapSharedTableSoundsCommand.
			context.commandBinder.GetBinding<TableContextStartSignal>().To<MapMulitplayerTableSoundsCommand>();
			// After a successful rematch, the game state is fetched again and every window is
			// closed.
			context.commandBinder.Bind<RematchSuccededSignal>().To<OnRematchSuccessCommand>().To<GetGameStateCommand>().To<CloseAllWindowsCommand>();
			context.commandBinder.Bind<PlayerLevelUpSignal>().To<App.Analytics.Commands.PlayerLevelUpCommand>();
		}
	}
}
