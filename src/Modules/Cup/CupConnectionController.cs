/*
 * Keeps the client connected to the cup service while the app stays in cup-related states. Start
 * subscribes to app state changes and to the SGS disconnect signal, then opens the connection.
 * Update pumps incoming messages every frame, and OnDestroy removes each subscription and
 * disconnects. When the app enters a state outside the cup flow, the controller sends a leave
 * message and destroys its object. Entering MATCHING_CUP_PLAYERS schedules the next match. If the
 * cup service disconnects, the app goes back through the GO_BACK transition.
 */
namespace Assets.Scripts.Billiards.Modules.Cup
{
    using DG.Tweening;
    using UnityEngine;
    using Assets.Scripts.Common.Helpers;
    using UnityEngine.UI;
    using Assets.Scripts.Billiards.App.Models;
    using Models = Assets.Scripts.Billiards.App.Models;
    using Assets.Scripts.Common.Helpers.GenericMessages.AppLogicContinuousProtocol.Output;
    using Assets.Scripts.Billiards.App.Services;
    using Assets.Scripts.Billiards.App.Models.PlayerModels;
    using Assets.Scripts.Billiards.App.Logic.Models;
    using Assets.Scripts.Common.Tweeners;
    using strange.extensions.context.impl;
    using strange.extensions.command.api;
    using strange.extensions.signal.impl;
    using Assets.Scripts.Billiards.App.Signals;
    using Assets.Scripts.Billiards.App.Logic.Commands;
    using Gamedesire.SGS.Applogic;
    using Gamedesire.SGS.Applogic.Output.Messages;
    using Gamedesire.SGS.Events;
    using Signals = App.Signals;
    using Assets.Scripts.Common.Models;
    using Logic.Signals;
    using strange.extensions.mediation.impl;
    using Assets.Scripts.Billiards.App.Popups.Controllers;
    using Gamedesire.SGS;
    using Assets.Scripts.Billiards.App.Components.Tweeners;


    public class CupConnectionController : StrangeBehaviour
    {
        [Inject] public AppStateModel AppStateModel { get; set; }
        [Inject] public PlayerGamestateModel PlayerGamestateModel { get; set; }
        [Inject] public GamestateConnectionModel ConnectionModel { get; set; }
        [Inject] public CupService CupService { get; set; }
        [Inject] public CupModel CupModel { get; set; }
        [Inject] public SGSDisonnectedSignal SGSDisonnectedSignal { get; set; }

        /// <summary>
        /// Must be assigned before Start runs, because Start reads it to connect; when it is empty
        /// no connection is opened.
        /// </summary>
        public string LocationID { get; set; }

        protected override void Start()
        {
            base.Start();

            AppStateModel.FSM.StateChanged += onAppStateChanged;

            if (LocationID != string.Empty)
            {
                CupService.Connect(ConnectionModel.host, ConnectionModel.ports, PlayerGamestateModel.PlayerSocialModel.ID, LocationID, ConnectionModel.sid, ConnectionModel.group_id);
            }

            SGSDisonnectedSignal.AddListener(OnSGSDisonnectedSignal);
        }

        protected override void OnDestroy()
        {
            CupModel.Clear();
            SGSDisonnectedSignal.RemoveListener(OnSGSDisonnectedSignal);
            AppStateModel.FSM.StateChanged -= onAppStateChanged;

            // Messages are polled once more after Disconnect because Update will not run again for
            // this destroyed object.
            CupService.Disconnect();
            CupService.PollMessages();
            base.OnDestroy();
        }

        private void OnSGSDisonnectedSignal(SgsService service, ConnectionStatusArgs args)
        {
            // Only the cup service's own disconnect matters here; other SGS services losing their
            // connection are ignored.
            if (service.Identity == SgsService.SgsIdentities.CupService)
            {
                AppStateModel.FSM.ChangeState(AppTransitions.GO_BACK);
            }
        }

        void onAppStateChanged(object sender, Common.Helpers.FSMStateChangedArgs<AppStates, AppTransitions> e)
        {
            // These four states make up the cup flow, and entering any other state ends this
            // controller. MATCHING_CUP_PLAYERS is in the list, so the two blocks below never both
            // run for one change.
            if (e.CurrentState != Models.AppStates.MATCHING_CUP_PLAYERS &&
                e.CurrentState != Models.AppStates.PLAYING_GAME &&
                e.CurrentState != Models.AppStates.GAME_RESULTS &&
                e.CurrentState != Models.AppStates.CONNECTING_TO_TABLE)
            {
                if (CupService.GetCurrentConnectionStatus() == ConnectionStatuses.CONNECTED)
                {
                    CupService.SendLeaveMessage();
                }

                // Destruction is deferred through a zero-delay tween call instead of happening
                // inside the state-change callback itself.
                DOVirtual.DelayedCall(0f, () => Destroy(gameObject));
            }

            if (e.CurrentState == AppStates.MATCHING_CUP_PLAYERS)
            {
                Debug.Log("Next Location: " + CupModel.nextLocationID);
                // Waits two seconds after entering matching before asking the service for the next
                // match.
                DOVirtual.DelayedCall(2f, StartNextMatch);
            }
        }

        void StartNextMatch()
        {
            Debug.Log("Trying To Start");
            CupService.StartNextMatch();
        }

        public void Update()
        {
            CupService.PollMessages();
        }
    }
}
