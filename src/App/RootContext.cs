/*
 * Configures the app-wide StrangeIoC context. mapBindings scans for annotated classes and binds
 * the context itself. It then fills the injection, command and mediation binders in a fixed order,
 * after which Launch dispatches the start signal whose one-shot command begins the app. Models and
 * signals are singletons, so every injection shares one instance, and the three session models can
 * be unbound and rebound after logout. Some services are resolved during setup, which is why
 * signals must be bound before services.
 */
using Assets.Billiards.App.Commands.Items;
using Assets.Scripts.Billiards.App.Analytics.Commands;
using Assets.Scripts.Billiards.App.Analytics.Event;
using Assets.Scripts.Billiards.App.Analytics.Model;
using Assets.Scripts.Billiards.App.Analytics.Service;
using Assets.Scripts.Billiards.App.Analytics.Signals;
using Assets.Scripts.Billiards.App.Callbacks;
using Assets.Scripts.Billiards.App.Commands;
using Assets.Scripts.Billiards.App.Commands.GuestConvertToFb;
using Assets.Scripts.Billiards.App.Commands.Logic;
using Assets.Scripts.Billiards.App.Commands.LoginCommands;
using Assets.Scripts.Billiards.App.Commands.MessageHandlingCommands;
using Assets.Scripts.Billiards.App.Commands.ModalWindow;
using Assets.Scripts.Billiards.App.Commands.Multitouch;
using Assets.Scripts.Billiards.App.Controllers;
using Assets.Scripts.Billiards.App.DefsApi.Events;
using Assets.Scripts.Billiards.App.Helpers;
using Assets.Scripts.Billiards.App.Logic.Models;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.Lobby;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.Payments;
using Assets.Scripts.Billiards.App.Popups;
using Assets.Scripts.Billiards.App.Popups.Signals;
using Assets.Scripts.Billiards.App.Services;
using Assets.Scripts.Billiards.App.Services.Assets;
using Assets.Scripts.Billiards.App.Services.FriendChallenge;
using Assets.Scripts.Billiards.App.Services.Item;
using Assets.Scripts.Billiards.App.Services.LoginService;
using Assets.Scripts.Billiards.App.Services.Player;
using Assets.Scripts.Billiards.App.Services.RematchService;
using Assets.Scripts.Billiards.App.Services.VirtualPayment;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.App.TextFormaters;
using Assets.Scripts.Billiards.App.Tooltip;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Billiards.App.WindowManager.Controllers;
using Assets.Scripts.Billiards.Modules;
using Assets.Scripts.Billiards.Modules.Cup;
using Assets.Scripts.Billiards.Modules.DailyBonus.Commands;
using Assets.Scripts.Billiards.Modules.DailyBonus.Models;
using Assets.Scripts.Billiards.Modules.DeviceNotifications.LocalNotifications;
using Assets.Scripts.Billiards.Modules.FeedbackWindow;
using Assets.Scripts.Billiards.Modules.Lobby;
using Assets.Scripts.Billiards.Modules.Lobby.Cup;
using Assets.Scripts.Billiards.Modules.Lobby.Cup.Commands;
using Assets.Scripts.Billiards.Modules.Lobby.Models;
using Assets.Scripts.Billiards.Modules.Notifications;
using Assets.Scripts.Billiards.Modules.PlayerProfile;
using Assets.Scripts.Billiards.Modules.PlayerProfile.Controllers;
using Assets.Scripts.Billiards.Modules.Preloader;
using Assets.Scripts.Billiards.Modules.Preloader.Signals;
using Assets.Scripts.Billiards.Modules.QuickOffer;
using Assets.Scripts.Billiards.Modules.Rankings.Commands;
using Assets.Scripts.Billiards.Modules.Rankings.Models;
using Assets.Scripts.Billiards.Modules.Rankings.Services;
using Assets.Scripts.Billiards.Modules.RetentionBonus;
using Assets.Scripts.Billiards.Modules.Scratch;
using Assets.Scripts.Billiards.Modules.Scratch.Commands;
using Assets.Scripts.Billiards.Modules.Settings;
using Assets.Scripts.Billiards.Modules.Shop;
using Assets.Scripts.Billiards.Modules.Shop.BaseShop;
using Assets.Scripts.Billiards.Modules.Shop.Commands;
using Assets.Scripts.Billiards.Modules.Shop.Commands.Warnings;
using Assets.Scripts.Billiards.Modules.Shop.Container;
using Assets.Scripts.Billiards.Modules.Shop.CueShop;
using Assets.Scripts.Billiards.Modules.Shop.Lobby;
using Assets.Scripts.Billiards.Modules.Shop.Models;
using Assets.Scripts.Billiards.Modules.Shop.Services;
using Assets.Scripts.Billiards.Modules.Shop.SortNFiltr;
using Assets.Scripts.Billiards.Modules.SpecialOffer.Commands;
using Assets.Scripts.Billiards.Modules.SpecialOffer.Models;
using Assets.Scripts.Billiards.Modules.Table.Cue;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.Signals;
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Common.Services.Commerce.Common;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using strange.extensions.signal.impl;
using UnityEngine;

namespace Assets.Scripts.Billiards.App
{
	// Fired when the root context launches; runs RootStartCommand
	public class RootContextStartSignal : Signal { }

	// The app's context, made by the boot scene's RootContextView: binds the app's models, services, signals,
	// commands and mediators; what the table context also injects is bound cross-context
	public class RootContext : MVCSContext
	{
		/// <summary>
		/// Passes the boot view and startup flags to MVCSContext; the base class decides from the
		/// flags when mapBindings and Launch run.
		/// </summary>
		public RootContext(MonoBehaviour view, ContextStartupFlags flags) : base(view, flags)
		{
		}

		protected override void mapBindings()
		{
			// Keeps whatever MVCSContext maps for itself before the app's own bindings are added.
			base.mapBindings();
			// Picks up classes that carry StrangeIoC's implicit-binding attributes in namespaces
			// under Assets.Scripts. This runs before any of the explicit binds below.
			implicitBinder.ScanForAnnotatedClasses(new[] { "Assets.Scripts" });
			// Lets injected code reach this context from this or any other context, for example to
			// call ResetSessionModelsBindings after logout.
			injectionBinder.Bind<RootContext>().ToValue(this).CrossContext();

			// Order matters here. BindServices calls GetInstance on ChangeLanguageSignal, so
			// signals must already be bound. BindSignals also precedes BindCommands, so signals
			// bound CrossContext keep that binding when the command binder reaches them.
			BindModels();
			BindSessionModels();
			BindSignals();
			BindCommands();
			BindServices();
			BindMediators();
		}

		/// <summary>
		/// The dispatch runs RootStartCommand, which is bound with Once(), so that command binding
		/// is dropped after its first run.
		/// </summary>
		public override void Launch()
		{
			injectionBinder.GetInstance<RootContextStartSignal>().Dispatch();
		}

		// After a logout the models holding the player's data start afresh for the next session
		public void ResetSessionModelsBindings()
		{
			injectionBinder.Unbind<PlayerGamestateModel>();
			injectionBinder.Unbind<PlayerFriendsModel>();
			injectionBinder.Unbind<PendingAchievementsModel>();
			BindSessionModels();
		}

		/// <summary>
		/// ToSingleton creates one shared instance on first injection. CrossContext models are also
		/// resolvable from other contexts that reach this one.
		/// </summary>
		private void BindModels()
		{
			injectionBinder.Bind<AppStateModel>().ToSingleton().CrossContext();
			injectionBinder.Bind<AppTutorialModel>().ToSingleton().CrossContext();
			injectionBinder.Bind<ConfigModel>().ToSingleton().CrossContext();
			injectionBinder.Bind<FeaturesAvailabilityModel>().ToSingleton().CrossContext();
			injectionBinder.Bind<TableConnectionModel>().ToSingleton().CrossContext();
			injectionBinder.Bind<LoginModel>().ToSingleton();
			// GuestID lives in PlayerPrefs rather than in the instance, so the singleton matters
			// less for this model than for the others.
			injectionBinder.Bind<GuestModeModel>().ToSingleton();
			injectionBinder.Bind<ServerTimeModel>().ToSingleton();
			// ModalButtonBehaviour reads and writes this model to pick which shop opens, so the
			// writer and the reader must share this one instance.
			injectionBinder.Bind<ShopStateModel>().ToSingleton();
			injectionBinder.Bind<GamesInfoModel>().ToSingleton();
			injectionBinder.Bind<AvatarCacheModel>().ToSingleton();
			injectionBinder.Bind<BonusConfigModel>().ToSingleton();
			injectionBinder.Bind<AchievementsConfigModel>().ToSingleton();
			injectionBinder.Bind<AndroidBackButtonStateModel>().ToSingleton();
			// The gamestate and logic connection models are cross-context, so every context sees
			// the same connection-status object for each.
			injectionBinder.Bind<GamestateConnectionModel>().ToSingleton().CrossContext();
			injectionBinder.Bind<LogicConnectionStatusModel>().ToSingleton().CrossContext();
			injectionBinder.Bind<ABTestModel>().ToSingleton().CrossContext();
			injectionBinder.Bind<SessionActiveButtonModel>().ToSingleton();
			// Cross-context, so window checks such as the one in ModalButtonBehaviour.OpenShop see
			// the same window state wherever they are injected.
			injectionBinder.Bind<WindowManagerModel>().ToSingleton().CrossContext();
			injectionBinder.Bind<WindowAnimationModel>().ToSingleton();
			injectionBinder.Bind<PaymentButtonsModel>().ToSingleton();
			injectionBinder.Bind<ApplicationModel>().ToSingleton();
			injectionBinder.Bind<AutoLoginModel>().ToSingleton();
			injectionBinder.Bind<ScreenDataModel>().ToSingleton().CrossContext();
			injectionBinder.Bind<CupModel>().ToSingleton();
			injectionBinder.Bind<DailyBonusModel>().ToSingleton().CrossContext();
			injectionBinder.Bind<DailyBonusAnimationModel>().ToSingleton();
			injectionBinder.Bind<ConnectToInternetModel>().ToSingleton();
			injectionBinder.Bind<ConvertGuestWindowModel>().ToSingleton();
			injectionBinder.Bind<LobbyNotificationManagerModel>().ToSingleton();
			injectionBinder.Bind<RankingsModel>().ToSingleton();
			injectionBinder.Bind<RetentionBonusModel>().ToSingleton();
			injectionBinder.Bind<ScratchModel>().ToSingleton();
			injectionBinder.Bind<SettingsModel>().ToSingleton().CrossContext();
			injectionBinder.Bind<ShopModel>().ToSingleton().CrossContext();
			injectionBinder.Bind<FiltersModel>().ToSingleton();
			injectionBinder.Bind<SortingModel>().ToSingleton();
			injectionBinder.Bind<SpecialOffersModel>().ToSingleton();
			injectionBinder.Bind<ShowedSpecialOffersModel>().ToSingleton();
			injectionBinder.Bind<RaycastedObjectsModel>().ToSingleton().CrossContext();
		}

		/// <summary>
		/// Kept separate so that ResetSessionModelsBindings can replay exactly these bindings. A
		/// model added here must also be unbound there if it is to be reset with the others.
		/// </summary>
		private void BindSessionModels()
		{
			// PlayerGamestateModel and PendingAchievementsModel are cross-context;
			// PlayerFriendsModel stays in this context only.
			injectionBinder.Bind<PlayerGamestateModel>().ToSingleton().CrossContext();
			injectionBinder.Bind<PlayerFriendsModel>().ToSingleton();
			injectionBinder.Bind<PendingAchievementsModel>().ToSingleton().CrossContext();
		}

		private void BindServices()
		{
			// The GamestateService singleton is created at this point and also registered under
			// IMessageHandler, so both keys yield one object. Because it is created mid-setup, its
			// own injections can only use bindings made earlier.
			injectionBinder.Bind<GamestateService>().ToSingleton();
			injectionBinder.Bind<IMessageHandler>().ToValue(injectionBinder.GetInstance<GamestateService>());
			injectionBinder.Bind<SoundSystem>().ToSingleton().CrossContext();
			injectionBinder.Bind<AnalyticsService>().ToSingleton().CrossContext();
			injectionBinder.Bind<AnalyticsEvents>().ToSingleton().CrossContext();
			injectionBinder.Bind<AppsFlyerService>().ToSingleton();
			// Interface-to-implementation binding: injecting IVocabularyService yields the single
			// VocabularyService. The player, item and other interface services below follow the
			// same pattern.
			injectionBinder.Bind<IVocabularyService>().To<VocabularyService>().ToSingleton().CrossContext();
			injectionBinder.Bind<IPlayerService>().To<PlayerService>().ToSingleton().CrossContext();
			injectionBinder.Bind<IItemService>().To<ItemService>().ToSingleton().CrossContext();
			injectionBinder.Bind<IFriendChallengeService>().To<FriendChallengeService>().ToSingleton();
			injectionBinder.Bind<IVirtualPaymentService>().To<VirtualPaymentService>().ToSingleton();
			injectionBinder.Bind<IRankingsService>().To<RankingsService>().ToSingleton();
			injectionBinder.Bind<BonusService>().ToSingleton();
			injectionBinder.Bind<MatchmakingService>().ToSingleton();
			// Code that injects PaymentService receives NativePaymentService.
			injectionBinder.Bind<PaymentService>().To<NativePaymentService>().ToSingleton();
			injectionBinder.Bind<IRematchService>().To<RematchService>().ToSingleton().CrossContext();
			injectionBinder.Bind<AdsService>().ToSingleton();
			injectionBinder.Bind<GuestLoginService>().ToSingleton();
			injectionBinder.Bind<FacebookLoginService>().ToSingleton();
			injectionBinder.Bind<GooglePlusLoginService>().ToSingleton();
			// The next line binds AssetBundlesRepository to the very instance behind
			// IAssetsRepository. A separate ToSingleton would create a second, distinct
			// repository.
			injectionBinder.Bind<IAssetsRepository>().To<AssetBundlesRepository>().ToSingleton();
			injectionBinder.Bind<AssetBundlesRepository>().ToValue(injectionBinder.GetInstance<IAssetsRepository>());
			// Forces both singletons into existence now and adds the vocabulary service's
			// Initialize as a listener, so every ChangeLanguageSignal dispatch runs it again. Both
			// ChangeLanguageSignal and IVocabularyService must therefore be bound before this
			// line.
			injectionBinder.GetInstance<ChangeLanguageSignal>().AddListener(injectionBinder.GetInstance<IVocabularyService>().Initialize);
			injectionBinder.Bind<RequiredBundlesService>().ToSingleton();
			injectionBinder.Bind<BilliardsAssetManager>().ToSingleton().CrossContext();
			injectionBinder.Bind<INativeShopService>().To<NativeShopService>().ToSingleton();
			// Purchase verification always goes through the Android verifier, because this binding
			// has no platform condition.
			injectionBinder.Bind<IPaymentVerifier>().To<AndroidPaymentsVerifier>().ToSingleton();
			injectionBinder.Bind<ILocalNotificationService>().To<LocalNotificationService>().ToSingleton();
			// CupService and CueFactory are shared with other contexts.
			injectionBinder.Bind<CupService>().ToSingleton().CrossContext();
			injectionBinder.Bind<CueFactory>().ToSingleton().CrossContext();
		}

		/// <summary>
		/// Signals are singletons so that whoever dispatches and whoever listens hold the same
		/// instance; with a new instance per injection, dispatches would reach no listeners.
		/// CrossContext signals can also be fired or heard from other contexts.
		/// </summary>
		private void BindSignals()
		{
			injectionBinder.Bind<LoginStatusSignal>().ToSingleton();
			injectionBinder.Bind<MatchingProgressSignal>().ToSingleton();
			injectionBinder.Bind<ParseABTestSignal>().ToSingleton();
			injectionBinder.Bind<StartSessionSignal>().ToSingleton();
			injectionBinder.Bind<TournamentProgressSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<AppOpenedFromNotificationSignal>().ToSingleton();
			injectionBinder.Bind<SuitcaseClickedSignal>().ToSingleton();
			injectionBinder.Bind<FeaturesParsedSignal>().ToSingleton();
			injectionBinder.Bind<FacebookLoginCanceledSignal>().ToSingleton();
			injectionBinder.Bind<FacebookLoginFailedSignal>().ToSingleton();
			injectionBinder.Bind<FacebookLoginSuccededSignal>().ToSingleton();
			injectionBinder.Bind<FakeSgsLoginRequestedSignal>().ToSingleton();
			injectionBinder.Bind<GooglePlusLoginCanceledSignal>().ToSingleton();
			injectionBinder.Bind<GooglePlusLoginFailedSignal>().ToSingleton();
			injectionBinder.Bind<GooglePlusLoginSuccededSignal>().ToSingleton();
			injectionBinder.Bind<StartLogingSignal>().ToSingleton();
			injectionBinder.Bind<AppOutOfFocusSignal>().ToSingleton();
			injectionBinder.Bind<AutoscratchSignal>().ToSingleton();
			injectionBinder.Bind<BoughtCueUpdatedSignal>().ToSingleton();
			injectionBinder.Bind<ChangeLanguageSignal>().ToSingleton();
			injectionBinder.Bind<CloseAllWindowsSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<CloseSettingsSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<CupConnectionIssueSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<DailyBonusReadySignal>().ToSingleton();
			injectionBinder.Bind<DailyBonusZoomAnimationFinishedSignal>().ToSingleton();
			injectionBinder.Bind<DisableTableInputSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<EnableTableInputSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<FailReconnectingToTableSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<FeedbackWindowClosedSignal>().ToSingleton();
			injectionBinder.Bind<FeedbackWindowOpenedSignal>().ToSingleton();
			injectionBinder.Bind<FindGameFailSignal>().ToSingleton();
			injectionBinder.Bind<FindGameSearchingSignal>().ToSingleton();
			injectionBinder.Bind<FinishedParsingTotalWinningsSignal>().ToSingleton();
			injectionBinder.Bind<GalsaroBonusAnimationSignal>().ToSingleton();
			injectionBinder.Bind<GalsaroBonusClaimedSignal>().ToSingleton();
			injectionBinder.Bind<GalsaroCountChangedSignal>().ToSingleton();
			injectionBinder.Bind<GetSpecialOfferSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<GoldBonusAnimationSignal>().ToSingleton();
			injectionBinder.Bind<GoldCountChangedSignal>().ToSingleton();
			injectionBinder.Bind<HideDailyBonusTicketsSignal>().ToSingleton();
			injectionBinder.Bind<HidePreloaderImageSignal>().ToSingleton();
			injectionBinder.Bind<IndicateBackButtonSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<NotHaveEnoughtGCSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<OnBuyCueMessageSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<OnCancelInviteMessageSignal>().ToSingleton();
			injectionBinder.Bind<OnGameEndedSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<OnSelectCueMessageSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<OnTrickUsed>().ToSingleton().CrossContext();
			injectionBinder.Bind<OpenFeedbackWindowSignal>().ToSingleton();
			injectionBinder.Bind<ParsePlayerInfoSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<ParsePlayerProfileSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<PlayButtonClickSoundSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<PlayNormalDailyBonusRewardSignal>().ToSingleton();
			injectionBinder.Bind<PlayerInfoUpdatedSignal>().ToSingleton();
			injectionBinder.Bind<PowerUpsCountChangedSignal>().ToSingleton();
			injectionBinder.Bind<ProgressiveBonusCollectedSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<RankingShownSignal>().ToSingleton();
			injectionBinder.Bind<RankingsReadySignal>().ToSingleton();
			injectionBinder.Bind<RewardMobileMigrationSignal>().ToSingleton();
			injectionBinder.Bind<ScratchCardsCountChangedSignal>().ToSingleton();
			injectionBinder.Bind<SelectedCueUpdatedSignal>().ToSingleton();
			injectionBinder.Bind<SettingsButtonClickedSignal>().ToSingleton();
			injectionBinder.Bind<ShopStateChangedSignal>().ToSingleton();
			injectionBinder.Bind<ShowConcedeWindowSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<ShowDailyBonusTicketScreenSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<ShowLostConnectionWindowSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<ShowRankingTypeSignal>().ToSingleton();
			injectionBinder.Bind<TableConnectionIssueSignal>().ToSingleton().CrossContext();
			// The SGS connection lifecycle signals are cross-context, and each one also gets its
			// own command in BindCommands.
			injectionBinder.Bind<SGSConnectedSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<SGSDisonnectedSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<SGSReconnectionBeginSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<SGSReconnectionSuccessSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<SGSReconnectionTimeoutSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<UpdateAvatarStateSignal>().ToSingleton();
			injectionBinder.Bind<UpdateBackButtonStateSignal>().ToSingleton();
			injectionBinder.Bind<LoadingStartedSignal>().ToSingleton();
			injectionBinder.Bind<FirstTimeLobbySeenSignal>().ToSingleton();
			injectionBinder.Bind<AllWindowClosedSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<CameraActivatorChangeValueSignal>().ToSingleton().CrossContext();
			// CloseTopWindowSignal, which ModalButtonBehaviour dispatches, is bound here
			// cross-context first, and it keeps that scope when BindCommands attaches
			// CloseTopWindowCommand.
			injectionBinder.Bind<CloseTopWindowSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<ShowWindowSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<UpdateLevelStateSignal>().ToSingleton();
			injectionBinder.Bind<UpdateShopCountersStateSignal>().ToSingleton();
			injectionBinder.Bind<UpdateTopBarStateSignal>().ToSingleton();
			injectionBinder.Bind<SendFeedbackEmailSignal>().ToSingleton();
			injectionBinder.Bind<CupGameplayUpdateSignal>().ToSingleton();
			injectionBinder.Bind<NewWinnerInCupSignal>().ToSingleton();
			injectionBinder.Bind<PlayersStatusUpdateSignal>().ToSingleton();
			injectionBinder.Bind<LoadedPlayerProfileSignal>().ToSingleton();
			injectionBinder.Bind<OpenMyCuesInPlayerProfileSignal>().ToSingleton();
			injectionBinder.Bind<OpenPlayerProfileSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<ProfileContentChange>().ToSingleton();
			injectionBinder.Bind<ShopContentSwitchedSignal>().ToSingleton();
			injectionBinder.Bind<ShopContentSwitchingSignal>().ToSingleton();
			injectionBinder.Bind<GalsaroShopViewDataPreparedSignal>().ToSingleton();
			injectionBinder.Bind<GoldShopViewDataPreparedSignal>().ToSingleton();
			injectionBinder.Bind<PowerUpsShopViewDataPreparedSignal>().ToSingleton();
			injectionBinder.Bind<ScratchcardsShopViewDataPreparedSignal>().ToSingleton();
			injectionBinder.Bind<CueShopViewDataPreparedSignal>().ToSingleton();
			injectionBinder.Bind<FiltersClearSignal>().ToSingleton();
			injectionBinder.Bind<ParseGamestateGameResultsSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<ShowWarmupBonusSignal>().ToSingleton().CrossContext();
		}

		/// <summary>
		/// Each dispatch of a bound signal creates, injects and runs its commands. The signal's
		/// payload is injected into the commands by type, and chained To calls start in the listed
		/// order. A signal not already bound above becomes a plain singleton for this context only
		/// when the command binder binds it.
		/// </summary>
		private void BindCommands()
		{
			commandBinder.Bind<RootContextStartSignal>().To<RootStartCommand>().Once();
			commandBinder.Bind<AndroidBackButtonClickedSignal>().To<AndroidBackButtonCommand>();
			commandBinder.Bind<BackButtonPressedSignal>().To<BackButtonPressedCommand>();
			commandBinder.Bind<LobbyBackButtonActionSignal>().To<LobbyBackButtonActionCommand>();
			commandBinder.Bind<SetBackButtonStateSignal>().To<SetAndroidBackButtonStateCommand>();
			commandBinder.Bind<ShowWindowSignal>().To<ShowWindowCommand>();
			commandBinder.Bind<CloseTopWindowSignal>().To<CloseTopWindowCommand>();
			commandBinder.Bind<CloseAllWindowsSignal>().To<CloseAllWindowsCommand>();
			commandBinder.Bind<ShowLostConnectionWindowSignal>().To<ShowLostConnectionWindowCommand>();
			commandBinder.Bind<ShowMaintenanceSignal>().To<ShowMaintenanceCommand>();
			commandBinder.Bind<DisableMultitouchSignal>().To<DisableMultitouchCommand>();
			commandBinder.Bind<EnableMultitouchSignal>().To<EnableMultitouchCommand>();
			commandBinder.Bind<MapRootSoundSignal>().To<MapRootSoundsCommand>();
			commandBinder.Bind<AppInFocusSignal>().To<ResetLocalNotificationsCommand>();
			// Every ChangeStateSignal starts all five commands in the listed order, from
			// OnConnectingToTableCommand through to the convert-guest check.
			commandBinder.Bind<ChangeStateSignal>().To<OnConnectingToTableCommand>().To<FindGameCommand>().To<CheckShowSpecialOfferCommand>().To<CheckRateAppCommand>().To<CheckShouldShowConvertGuestWindowCommand>();
			commandBinder.Bind<SGSConnectedSignal>().To<SGSConnectedCommand>();
			// Starting a session also requests the retention bonus, after StartSessionCommand has
			// run.
			commandBinder.Bind<StartSessionSignal>().To<StartSessionCommand>().To<GetRetentionBonusCommand>();
			commandBinder.Bind<LoginStatusSignal>().To<LoginStatusCommand>();
			commandBinder.Bind<ParseABTestSignal>().To<ParseABTestCommand>();
			commandBinder.Bind<MatchingProgressSignal>().To<MatchingProgressCommand>();
			commandBinder.Bind<TournamentProgressSignal>().To<TournamentProgressCommand>();
			commandBinder.Bind<SGSDisonnectedSignal>().To<SGSDisconnectedCommand>();
			commandBinder.Bind<SGSReconnectionBeginSignal>().To<SGSReconnectionBeginCommand>();
			commandBinder.Bind<SGSReconnectionSuccessSignal>().To<SGSReconnectionSuccessCommand>();
			commandBinder.Bind<SGSReconnectionTimeoutSignal>().To<SGSReconnectionTimeoutCommand>();
			commandBinder.Bind<PlayerServiceConnectionIssueSignal>().To<PlayerServiceConnectionIssueCommand>();
			// Each login route has its own request signal and command: guest, Facebook and Google
			// Plus.
			commandBinder.Bind<SgsLoginViaGuestRequestedSignal>().To<SgsLoginViaGuestCommand>();
			commandBinder.Bind<SgsLoginViaFacebookRequestedSignal>().To<SgsLoginViaFacebookCommand>();
			commandBinder.Bind<SgsLoginViaGooglePlusRequestedSignal>().To<SgsLoginViaGooglePlusCommand>();
			commandBinder.Bind<ParseSocialFriendsSignal>().To<ParseFriendsCommand>();
			// GameStateResultSignal carries a string and runs FirstGamestateLoadedCommand.
			commandBinder.Bind<GameStateResultSignal>().To<FirstGamestateLoadedCommand>();
			commandBinder.Bind<LoginFlowFinishedSignal>().To<LoginFlowFinishedCommand>();
			commandBinder.Bind<LoadingFinishedSignal>().To<AutoLoginCommand>();
			commandBinder.Bind<LogoutRequestedSignal>().To<SgsLogoutAndCleanupCommand>();
			// After the SGS logout, the login screen is shown before the models are cleaned up.
			commandBinder.Bind<LoggedOutFromSgsSignal>().To<ShowLoginScreenCommand>().To<CleanupModelsCommand>();
			commandBinder.Bind<SucceedConvertGuestSignal>().To<SucceedConvertGuestToFbCommand>();
			commandBinder.Bind<FailConvertGuestSignal>().To<FailConvertGuestToFbCommand>();
			commandBinder.Bind<ShowConvertGuestWindowSignal>().To<ShowConvertGuestWindowCommand>();
			commandBinder.Bind<OnLoadConfigMessageSignal>().To<OnLoadConfigMessageCommand>();
			// A config result parses shop items, then cue items, then the daily bonus, and finally
			// the general game config.
			commandBinder.Bind<GameConfigResultSignal>().To<ParseShopItemsCommand>().To<ParseShopCueItemsCommand>().To<ParseDailyBonusCommand>().To<ParseGameConfigCommand>();
			commandBinder.Bind<OnLoadGamestateMessageSignal>().To<OnLoadGamestateMessageCommand>();
			commandBinder.Bind<ParsePlayerInfoSignal>().To<ParsePlayerInfoCommand>();
			commandBinder.Bind<OnGetPlayerProfileSignal>().To<OnLoadPlayerProfileMessageCommand>();
			commandBinder.Bind<ParsePlayerProfileSignal>().To<ParsePlayerProfileCommand>();
			commandBinder.Bind<OnLoadGamesInfoMessageSignal>().To<OnLoadGamesInfoMessageCommand>();
			commandBinder.Bind<GamesInfoResultSignal>().To<ParseGamesInfoCommand>();
			commandBinder.Bind<OnSetSocialInfoMessageSignal>().To<OnSetSocialInfoCommand>();
			commandBinder.Bind<OnChangeLanguageMessageSignal>().To<OnChangeLanguageMessageCommand>();
			commandBinder.Bind<OnAchievementsGrantedMessageSignal>().To<OnAchievementsGrantedMessageCommand>();
			commandBinder.Bind<OnGamestateGameResultsSignal>().To<OnGamestateGameResultsCommand>();
			commandBinder.Bind<OnOnlineFriendsSignal>().To<OnOnlineFriendsCommand>();
			commandBinder.Bind<OnFriendsTotalWinnigsSignal>().To<OnFriendsTotalWinningsCommand>();
			commandBinder.Bind<OnFindGameMessageSignal>().To<OnFindGameMessageCommand>();
			commandBinder.Bind<FindGameSuccessSignal>().To<OnFindGameSuccessCommand>();
			commandBinder.Bind<CreateTableSignal>().To<CreateTableCommand>();
			commandBinder.Bind<OpenPracticeSignal>().To<OpenPracticeCommand>();
			commandBinder.Bind<OpenTutorialSignal>().To<OpenTutorialCommand>();
			commandBinder.Bind<OnGameCanceledMessageSignal>().To<OnGameCancelledCommand>();
			commandBinder.Bind<OnChallengeMessageSignal>().To<OnChallengeMessageCommand>();
			commandBinder.Bind<OnInviteOponentMessageSignal>().To<OnInviteOponentMessageCommand>();
			commandBinder.Bind<OnAcceptInviteMessageSignal>().To<OnAcceptInviteMessageCommand>();
			// A closed generic signal type is its own binding key, so other
			// NewNotificationSignal<T> types would need bindings of their own.
			commandBinder.Bind<NewNotificationSignal<InviteFromOponentNotification>>().To<InviteFromOponentNotificationCommand>();
			commandBinder.Bind<EnterTournamentSignal>().To<EnterCupCommand>();
			commandBinder.Bind<OnSubscribeToTournamentSignal>().To<OnSubscribeToTournamentCommand>();
			commandBinder.Bind<ParsePlayersStatusUpdateSignal>().To<ParsePlayersStatusUpdateCommand>();
			commandBinder.Bind<ShowCupWinnerScreenSignal>().To<ShowCupWinnerScreenCommand>();
			commandBinder.Bind<ReconnectToTournamentSignal>().To<TryReconnectToTournamentCommand>();
			// The signal's string and Action become the command's Ids and OnAccept. On the next
			// line, TryReconnectToTableSignal carries a ReconnectToTableVO to its command.
			commandBinder.Bind<ShowReconnectWindowSignal>().To<ShowReconnectWindowCommand>();
			commandBinder.Bind<TryReconnectToTableSignal>().To<TryReconnectToTableCommand>();
			commandBinder.Bind<OpenPlayerProfileSignal>().To<OpenPlayerProfileCommand>();
			commandBinder.Bind<ShowGlobalRankingsSignal>().To<ShowGlobalRankingsCommand>();
			commandBinder.Bind<GetRankingsSignal>().To<GetRankingsCommand>();
			commandBinder.Bind<OnGetRankingsSignal>().To<OnGetRankingsCommand>();
			commandBinder.Bind<ShowFriendsRankingsSignal>().To<PrepareFriendsRankingsCommand>();
			commandBinder.Bind<OpenSettingsWindowSignal>().To<OpenSettingsWindowCommand>();
			commandBinder.Bind<OpenRateAppWindowSignal>().To<OpenRateAppWindowCommand>();
			commandBinder.Bind<OpenFeedbackWindowSignal>().To<OpenFeedbackWindowCommand>();
			commandBinder.Bind<SendFeedbackEmailSignal>().To<SendFeedbackEmailCommand>();
			commandBinder.Bind<LoadDailyBonusSignal>().To<LoadDailyBonusCommand>();
			commandBinder.Bind<OnGetProgressiveBonusSignal>().To<OnGetProgressiveBonusCommand>();
			commandBinder.Bind<ScheduleDailyBonusCheckSignal>().To<ScheduleDailyBonusCheckCommand>();
			commandBinder.Bind<ShowDailyBonusTicketScreenSignal>().To<ShowDailyBonusTicketScreenCommand>();
			commandBinder.Bind<CollectProgressiveBonusSignal>().To<CollectProgressiveBonusCommand>();
			commandBinder.Bind<OnCollectProgressiveBonusSignal>().To<ParseProgressiveBonusCollectedResponse>();
			commandBinder.Bind<GetRetentionBonusSignal>().To<OnGetRetentionBonusCommand>();
			commandBinder.Bind<BonusCoinsClaimResponseSignal>().To<OnBonusCoinsClaimedCommand>();
			// The warmup bonus grant, its collection and its display are bound separately;
			// ShowWarmupBonusSignal is cross-context from BindSignals.
			commandBinder.Bind<OnWarmupBonusGrantedSignal>().To<OnWarmupBonusGrantedCommand>();
			commandBinder.Bind<WarmupBonusCollectedSignal>().To<WarmupBonusCollectedCommand>();
			commandBinder.Bind<ShowWarmupBonusSignal>().To<CollectWarmupBonusCommand>();
			// ShowShopSignal gets its injectable binding from this line alone;
			// ModalButtonBehaviour dispatches it after setting ShopStateModel.
			commandBinder.Bind<ShowShopSignal>().To<OpenShopCommand>();
			// Both selection signals run SelectShopCommand; ModalButtonBehaviour uses the top-bar
			// one when the shop window is already active.
			commandBinder.Bind<ShopSelectedSignal>().To<SelectShopCommand>();
			commandBinder.Bind<ShopSelectedFromTopbarSignal>().To<SelectShopCommand>();
			commandBinder.Bind<ShopBackButtonActionSignal>().To<ShopBackButtonActionCommand>();
			commandBinder.Bind<ShopBarBackSignal>().To<GoBackShopCommand>();
			// Closing the shop runs ClearShopHistoryCommand.
			commandBinder.Bind<CloseShopSignal>().To<ClearShopHistoryCommand>();
			commandBinder.Bind<CueShopViewDataRequestedSignal>().To<PrepareCueShopViewDataCommand>();
			commandBinder.Bind<GoldShopViewDataRequestedSignal>().To<PrepareGoldShopViewDataCommand>();
			commandBinder.Bind<GalsaroShopViewDataRequestedSignal>().To<PrepareGalsaroShopViewDataCommand>();
			commandBinder.Bind<PowerUpsShopViewDataRequestedSignal>().To<PreparePowerUpsShopViewDataCommand>();
			commandBinder.Bind<ScratchcardsShopViewDataRequestedSignal>().To<PrepareScratchcardsShopViewDataCommand>();
			// Native payments are registered only when ShopItemsParsedSignal reports that shop
			// items have been parsed.
			commandBinder.Bind<ShopItemsParsedSignal>().To<RegisterNativePaymentsCommand>();
			commandBinder.Bind<StartPaymentSignal>().To<StartPaymentCommand>();
			commandBinder.Bind<ConfirmBuyInGameItemSignal>().To<ConfirmBuyInGameItemCommand>();
			commandBinder.Bind<PerformInGamePurchaseSignal>().To<PerformInGamePurchaseCommand>();
			commandBinder.Bind<NoGoldWarningSignal>().To<NoGoldWarningCommand>();
			commandBinder.Bind<NoGalsaroWarningSignal>().To<NoGalsaroWarningCommand>();
			// NotHaveEnoughtGCSignal is cross-context from BindSignals, so code in other contexts
			// can trigger this quick offer.
			commandBinder.Bind<NotHaveEnoughtGCSignal>().To<ShowQuickGalsaroOfferCommand>();
			commandBinder.Bind<CueItemSelectedSignal>().To<CueItemSelectedCommand>();
			commandBinder.Bind<CuePurchaseAttemptSignal>().To<CuePurchaseAttemptCommand>();
			commandBinder.Bind<ActivateCueSignal>().To<ActivateCueCommand>();
			commandBinder.Bind<OnBuyItemMessageSignal>().To<OnBuyItemMessageCommand>();
			commandBinder.Bind<OnBuyCueMessageSignal>().To<OnBuyCueMessageCommand>();
			commandBinder.Bind<OnSelectCueMessageSignal>().To<OnSelectCueMessageCommand>();
			commandBinder.Bind<OnGoldPurchasedMessageSignal>().To<OnGoldPurchasedMessageCommand>();
			commandBinder.Bind<OnGalsaroPurchasedMessageSignal>().To<OnGalsaroPurchasedMessageCommand>();
			commandBinder.Bind<OnTricksPurchasedMessageSignal>().To<OnTricksPurchasedMessageCommand>();
			commandBinder.Bind<OnScratchCardsPurchasedMessageSignal>().To<OnScratchCardsPurchasedMessageCommand>();
			commandBinder.Bind<GoldPurchasedSignal>().To<GoldPurchasedCommand>();
			commandBinder.Bind<GalsaroPurchasedSignal>().To<GalsaroPurchasedCommand>();
			commandBinder.Bind<TricksPurchasedSignal>().To<TricksPurchasedCommand>();
			commandBinder.Bind<ScratchCardsPurchasedSignal>().To<ScratchCardsPurchasedCommand>();
			commandBinder.Bind<OnGetScratchSignal>().To<ParseScratchInfoCommand>();
			// Each scratch card step has its own signal. Begun scratching requests the charge, and
			// the charge response is parsed. The confirmation marks the card as charged, and
			// scratching requests the award. The award response is parsed and reported to
			// analytics.
			commandBinder.Bind<BegunScratchingScratchcardSignal>().To<RequestScratchcardChargedCommand>();
			commandBinder.Bind<OnScratchcardChargedResponseSignal>().To<ParseScratchCardChargedMessageCommand>();
			commandBinder.Bind<ScratchcardChargedConfirmationSignal>().To<MarkScratchAsChargedCommand>();
			commandBinder.Bind<ScratchcardScratchedSignal>().To<RequestScratchcardAwardCommand>();
			commandBinder.Bind<OnScratchcardAwardedResponseSignal>().To<ParseScratchcardAwardedResponseCommand>();
			commandBinder.Bind<ScratchcardAwardedSignal>().To<SendScratchAwardedAnalyticsEventCommand>();
			commandBinder.Bind<ScratchcardShownSignal>().To<GetScratchcardCommand>();
			// Moving to the next scratch card resets the current card's status before fetching the
			// next card.
			commandBinder.Bind<NextScratchSignal>().To<ResetCurrentScratchcardStatusCommand>().To<GetScratchcardCommand>();
			// GetSpecialOfferSignal is cross-context, so other contexts can request an offer; the
			// response arrives through OnGetSpecialOfferSignal and is parsed.
			commandBinder.Bind<GetSpecialOfferSignal>().To<GetSpecialOfferCommand>();
			commandBinder.Bind<OnGetSpecialOfferSignal>().To<ParseSpecialOfferCommand>();
			// There is one prepare command per special-offer action kind: go to, buy item, add
			// item, open URL, display message and show ads.
			commandBinder.Bind<PrepareGoToSpecialOfferSignal>().To<PrepareGoToSpecialOfferCommand>();
			commandBinder.Bind<PrepareBuyItemSpecialOfferSignal>().To<PrepareBuyItemSpecialOfferCommand>();
			commandBinder.Bind<PrepareAddItemSpecialOfferSignal>().To<PrepareAddItemSpecialOfferCommand>();
			commandBinder.Bind<PrepareOpenUrlSpecialOfferSignal>().To<PrepareOpenUrlSpecialOfferCommand>();
			commandBinder.Bind<PrepareDisplayMessageSpecialOfferSignal>().To<PrepareDisplayMessageSpecialOfferCommand>();
			commandBinder.Bind<PrepareShowAdsSpecialOfferSignal>().To<PrepareShowAdsSpecialOfferCommand>();
			commandBinder.Bind<ShowSpecialOfferWindowSignal>().To<ShowSpecialOfferWindowCommand>();
		}

		/// <summary>
		/// Each listed view type gets its mediator created and injected when an instance of that
		/// view registers with this context.
		/// </summary>
		private void BindMediators()
		{
			mediationBinder.Bind<ShopContainer>().To<ShopContainerMediator>();
			mediationBinder.Bind<ShopLobby>().To<ShopLobbyMediator>();
			mediationBinder.Bind<CueShopList>().To<CueShopItemsListMediator>();
			mediationBinder.Bind<GoldShopItemsList>().To<GoldShopItemsListMediator>();
			mediationBinder.Bind<GalsaroShopItemsList>().To<GalsaroShopItemsListMediator>();
			mediationBinder.Bind<PowerUpsItemsList>().To<PowerUpsItemsListMediator>();
			mediationBinder.Bind<ScratchcardsItemsList>().To<ScratchcardsItemsListMediator>();
			mediationBinder.Bind<SettingsPanel>().To<SettingsPanelMediator>();
		}
	}
}
