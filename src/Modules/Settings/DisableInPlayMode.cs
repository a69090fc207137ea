/*
 * Hides its GameObject while the app is playing a game, training or showing game results, and
 * shows it in every other state. It checks once at start and again on each state-change signal.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.Billiards.Modules.Settings
{
    public class DisableInPlayMode : StrangeBehaviour
    {
        [Inject]
        public AppStateModel AppStateModel { get; set; }

        [Inject]
        public ChangeStateSignal ChangeStateSignal { get; set; }

        protected override void Start()
        {
            base.Start();
            ChangeStateSignal.AddListener(OnAppStateChanged);
            // This first check covers the state that was already current before the listener was
            // added.
            Check();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            ChangeStateSignal.RemoveListener(OnAppStateChanged);
        }

        private void OnAppStateChanged(FSMStateChangedArgs<AppStates, AppTransitions> states)
        {
            Check();
        }

        private void Check()
        {
            var value = !(
                AppStateModel.FSM.CurrentState == AppStates.PLAYING_GAME
                || AppStateModel.FSM.CurrentState == AppStates.TRAINING
                || AppStateModel.FSM.CurrentState == AppStates.GAME_RESULTS);
            // Deactivating the object does not run OnDestroy, so the listener stays attached and a
            // later state change can show the object again.
            gameObject.SetActive(value);
        }
    }
}
