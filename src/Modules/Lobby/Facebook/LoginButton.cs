/*
 * Abstract login button whose interactability and look follow injected login and connectivity
 * models. Init runs after injection: it caches the Button, matches interactable to internet
 * availability, and subscribes to connectivity, login-state and SGS-disconnect notifications.
 * OnDestroy removes the same subscriptions, null-checking each injected member. A click dispatches
 * the subclass's login signal and marks login as in progress. That dims the button and clears
 * IsActive until login ends or the gamestate service disconnects.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Helpers;
using UnityEngine.UI;
using strange.extensions.signal.impl;
using Assets.Scripts.Billiards.Modules.Lobby.Models;
using Gamedesire.SGS.Events;
using Assets.Scripts.Billiards.App.Services;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Lobby.Facebook
{
	public abstract class LoginButton: StrangeBehaviour, IButtonActive
	{
		#region Properties

        [Inject]
        public LoginModel LoginModel { get; set; }

        [Inject]
        public SGSDisonnectedSignal SGSDisonnectedSignal { get; set; }

        [Inject]
        public ConnectToInternetModel ConnectToInternetModel { get; set; }

        private UnityEngine.UI.Button button;

        /// <summary>
        /// Starts true; updateDisabledStatus sets it false while logged in or logging in, so
        /// IButtonActive listeners can react.
        /// </summary>
        private NotifiableValue<bool> isActive = new NotifiableValue<bool>(true);
        public NotifiableValue<bool> IsActive { get { return isActive;} }

        #endregion

        #region IInitializable 

        [PostConstruct]
        public void Init()
        {
            button = GetComponent<Button>();
            // Only connectivity is applied here; login state takes effect on the first change of
            // either login value.
            button.interactable = ConnectToInternetModel.CanConnectToInternet.Value;
            ConnectToInternetModel.CanConnectToInternet.ValueChanged += OnChangeCanConnectToInternet;

            SGSDisonnectedSignal.AddListener(OnSGSDisonnectedSignal);
            LoginModel.IsLoggedIn.ValueChanged += OnLoggedInChanged;
            LoginModel.IsDurringLogin.ValueChanged += OnDuringLoginChanged;
        }

        protected override void OnDestroy()
        {
            // Guards against the object being destroyed before these members were injected.
            if (ConnectToInternetModel != null)
            {
                ConnectToInternetModel.CanConnectToInternet.ValueChanged -= OnChangeCanConnectToInternet;
            }

            if (SGSDisonnectedSignal != null)
            {
                SGSDisonnectedSignal.RemoveListener(OnSGSDisonnectedSignal);
            }

            if (LoginModel != null)
            {
                LoginModel.IsLoggedIn.ValueChanged -= OnLoggedInChanged;
                LoginModel.IsDurringLogin.ValueChanged -= OnDuringLoginChanged;
            }

            base.OnDestroy();
        }

        private void OnChangeCanConnectToInternet()
        {
            // Regaining connection re-enables the button only when no login is running or
            // finished; losing it disables the button whatever the login state.
            if (ConnectToInternetModel.CanConnectToInternet.Value)
            {
                if (!LoginModel.IsDurringLogin.Value && !LoginModel.IsLoggedIn)
                {
                    button.interactable = true;
                }
            }
            else
            {
                button.interactable = false;
            }
        }

        private void OnDuringLoginChanged()
        {
            updateDisabledStatus();
        }

        private void OnLoggedInChanged()
        {
            updateDisabledStatus();
        }

        private void updateDisabledStatus()
        {
            // Active only when neither logged in nor logging in; e.g. IsDurringLogin true gives
            // active false and alpha 0.5.
            var active = !(LoginModel.IsLoggedIn.Value || LoginModel.IsDurringLogin.Value);
            isActive.Value = active;
            button.image.color = new Color(1, 1, 1, active ? 1f : 0.5f);
        }

        /// <summary>
        /// Only a disconnect of the gamestate service resets both login flags, which through the
        /// ValueChanged handlers restores the button's active look.
        /// </summary>
        public void OnSGSDisonnectedSignal(SgsService sgs, ConnectionStatusArgs args)
        {
            if (sgs.Identity == SgsService.SgsIdentities.GamestateService)
            {
                LoginModel.IsDurringLogin.Value = false;
                LoginModel.IsLoggedIn.Value = false;
            }
        }

        /// <summary>
        /// Each subclass supplies the signal that starts its own login flow.
        /// </summary>
        protected abstract Signal loginRequestedSignal { get; }

        #endregion

        #region Actions

        public void OnClick()
        {
            // Setting IsDurringLogin after the dispatch fires updateDisabledStatus, dimming the
            // button.
            loginRequestedSignal.Dispatch();
            LoginModel.IsDurringLogin.Value = true;
        }

        #endregion

    }
}
