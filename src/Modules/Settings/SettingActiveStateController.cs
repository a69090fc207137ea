using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Common.Helpers;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Settings
{
    //script for setting game object active state depending on current app state
    public class SettingActiveStateController : StrangeBehaviour
    {
        [Inject]
        public AppStateModel AppStateModel { get; set; }

        [Inject]
        public LoginModel LoginModel { get; set; }

        [SerializeField]
        private bool isGuestOnly;

        [SerializeField]
        private bool isSnookerOnly;

        [SerializeField]
        private bool isActiveByDefault;

        //use this inspector variable in case you want that game object will not behave in some platforms
        [SerializeField]
        private List<RuntimePlatform> disabledPlatforms = new List<RuntimePlatform>();

        //use this inspector variable for setting app states for which game object should be active
        [SerializeField]
        private List<AppStates> activeStates = new List<AppStates>();

        //use this inspector variable for setting app states for which game object should be inactive
        [SerializeField]
        private List<AppStates> inactiveStates = new List<AppStates>();

        [PostConstruct]
        public void Init()
        {
            SetActiveState(AppStateModel.FSM.CurrentState);
            AppStateModel.FSM.StateChanged += OnStateChanged;
        }

        private void OnStateChanged(object sender, FSMStateChangedArgs<AppStates, AppTransitions> e)
        {
            SetActiveState(e.CurrentState);
        }

        private void SetActiveState(AppStates currentState)
        {
            if (this == null || gameObject == null)
            {
                return;
            }

            var activeStateContainsCurrent = activeStates.Contains(currentState);
            var inactiveStateContainsCurrent = inactiveStates.Contains(currentState);
            var active = activeStateContainsCurrent || (!inactiveStateContainsCurrent && isActiveByDefault);
            active = active && (!isGuestOnly || (isGuestOnly && LoginModel.LoginType.Value == LoginTypes.GUEST));

            if (isSnookerOnly)
            {
                active = false;
            }

            if (disabledPlatforms.Contains(Application.platform))
            {
                active = false;
            }

            gameObject.SetActive(active);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            if (AppStateModel != null)
            {
                AppStateModel.FSM.StateChanged -= OnStateChanged;
            }
        }
    }
}
