/*
 * Base class for lobby components that react to game selection through two abstract hooks. Run is
 * called whenever AppStateModel raises CurrentGameSet and whenever its state machine enters
 * GAME_MODE_SELECT. Reset is called on entering LOGIN, GAME_SELECT or GAME_RESULTS, and any other
 * state is ignored. Both handlers are attached in Start, after injection, and detached in
 * OnDestroy.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.Billiards.Modules.Lobby
{
    public abstract class RunActionOnGameSelectController : StrangeBehaviour
    {
        [Inject]
        public AppStateModel AppStateModel { get; set; }

        protected override void Start()
        {
            base.Start();

            AppStateModel.CurrentGameSet += onCurrentGameSet;
            AppStateModel.FSM.StateChanged += OnStateChanged;
        }

        protected override void OnDestroy()
        {
            if (AppStateModel != null)
                AppStateModel.CurrentGameSet -= onCurrentGameSet;
            if (AppStateModel != null)
                AppStateModel.FSM.StateChanged -= OnStateChanged;

            base.OnDestroy();
        }

        /// <summary>
        /// The selected value is ignored, so any change, including one to null, triggers Run.
        /// </summary>
        private void onCurrentGameSet(GameTypes? obj)
        {
            Run();
        }

        protected abstract void Run();
        protected abstract void Reset();

        private void OnStateChanged(object sender, FSMStateChangedArgs<AppStates, AppTransitions> e)
        {
            switch (e.CurrentState)
            {
                case AppStates.GAME_MODE_SELECT:
                    Run();
                    break;
                case AppStates.LOGIN:
                case AppStates.GAME_SELECT:
                case AppStates.GAME_RESULTS:
                    Reset();
                    break;
            }
        }
    }
}
