/*
 * Fades the lobby logo image in over 0.2 seconds on the four selection screens and out over 0.2
 * seconds on every other app state, following each state machine change.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Common.Helpers;

using DG.Tweening;

using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Lobby
{
    public class SnookerLobbyLogo : StrangeBehaviour
    {
        [SerializeField]
        private Image image;

        [Inject]
        public AppStateModel AppStateModel { get; set; }

        protected override void Start()
        {
            base.Start();

            AppStateModel.FSM.StateChanged += onStateChanged;
            // Applies the current state once at Start, since StateChanged only reports later
            // transitions.
            ChangeForState(AppStateModel.FSM.CurrentState);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            AppStateModel.FSM.StateChanged -= onStateChanged;
        }

        private void onStateChanged(object sender, FSMStateChangedArgs<AppStates, AppTransitions> e)
        {
            ChangeForState(e.CurrentState);
        }

        private void ChangeForState(AppStates state)
        {
            // GAME_MODE_SELECT, GAME_SELECT, CUP_TABLE_SELECT and TABLE_SELECT show the logo; all
            // other states hide it.
            if (state == AppStates.GAME_MODE_SELECT || state == AppStates.GAME_SELECT
                || state == AppStates.CUP_TABLE_SELECT || state == AppStates.TABLE_SELECT)
            {
                image.DOFade(1, 0.2f);
            }
            else
            {
                image.DOFade(0, 0.2f);
            }
        }
    }
}
