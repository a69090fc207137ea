/*
 * Binds one seat's player information model to an avatar view. It keeps a turn countdown running
 * between server updates and raises the low-time and timeout signals. Assigning Model moves the
 * change handlers from the old model to the new one and pushes the current avatar. Each
 * TurnTimeLeft change restarts the countdown and the view's timer. Update then subtracts elapsed
 * wall-clock milliseconds while the app is playing. StartAfterPool subscribes to the concede,
 * hide-concede and rematch signals, and OnReturnToPool undoes those subscriptions and detaches the
 * model handlers.
 */
using System;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.Modules.PlayerProfile;
using Assets.Scripts.Billiards.Modules.PlayerProfile.Controllers;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.Multiplayer.PlayerAvatar.PlayerInformation;
using Assets.Scripts.Billiards.Modules.Table.Signals;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.Multiplayer.PlayerAvatar
{
    public class GameplayAvatarController : StrangeBehaviour, ISetPlayerModel, IPoolableBehaviour
    {
        /// <summary>
        /// Remaining turn time, in milliseconds, at or below which the local player's avatar
        /// dispatches LowTimeSignal once per turn; 5000 is five seconds.
        /// </summary>
        private const float LOW_TIME_THRESHOLD = 5000f;

        [SerializeField]
        private GameplayAvatarView PlayerAvatarView;

        /// <summary>
        /// Remaining turn time in milliseconds. SetTimer reloads it from the model and Update
        /// decreases it each frame.
        /// </summary>
        private float actuallTime;

        /// <summary>
        /// Starts true, so no low-time signal fires until the countdown has been seen above the
        /// threshold. Update clears it whenever more time is left and sets it again after
        /// dispatching.
        /// </summary>
        private bool lowTimeDistpatched = true;

        /// <summary>
        /// Moment of the previous frame or timer reset; the gap from it to now is what Update
        /// subtracts.
        /// </summary>
        private DateTime lastTime;

        private PlayerInformationModel model;

        [Inject]
        public TimeoutSignal TimeoutSignal { get; set; }

        [Inject]
        public OpenPlayerProfileSignal OpenPlayerProfileSignal { get; set; }

        [Inject]
        public LowTimeSignal LowTimeSignal { get; set; }

        [Inject]
        public PlayerConcedeSignal PlayerConcede { get; set; }

        [Inject]
        public RematchSuccededSignal RematchSuccededSignal { get; set; }

        [Inject]
        public HideConcedeSignal HideConcedeMarkFromAvatar { get; set; }

        [Inject]
        public AppStateModel AppStateModel { get; set; }

        [Inject]
        public TableModel TableModel { get; set; }

        public void StartAfterPool()
        {
            PlayerConcede.AddListener(OnConcede);
            HideConcedeMarkFromAvatar.AddListener(OnHideConcedeMark);
            RematchSuccededSignal.AddListener(OnRematchSucceded);
        }

        /// <summary>
        /// Hides the concede mark so the reused instance starts clean, then drops every signal
        /// subscription and the model handlers; the model reference itself is kept.
        /// </summary>
        public void OnReturnToPool()
        {
            OnHideConcedeMark();

            HideConcedeMarkFromAvatar.RemoveListener(OnHideConcedeMark);
            RematchSuccededSignal.RemoveListener(OnRematchSucceded);
            PlayerConcede.RemoveListener(OnConcede);
            RemoveListener();
        }

        /// <summary>
        /// Clears the concede mark and attaches the Avatar and TurnTimeLeft handlers to the current
        /// model, which must already be set.
        /// </summary>
        private void OnRematchSucceded()
        {
            OnHideConcedeMark();
            AddListener();
        }

        private void OnHideConcedeMark()
        {
            PlayerAvatarView.HideConcedeMark();
        }

        private void OnConcede(bool player)
        {
            // The signal's flag is matched against IsPlayer, so only the conceding side's avatar
            // shows the mark; true marks the local player's avatar.
            if (player == model.IsPlayer)
            {
                ShowConcedeMark();
            }
        }

        private void ShowConcedeMark()
        {
            PlayerAvatarView.ShowConcedeMark();
        }

        public PlayerInformationModel Model
        {
            set
            {
                // Unhooking the previous model first keeps its changes from driving this avatar.
                // The new value must be non-null because AddListener dereferences it.
                RemoveListener();
                model = value;
                AddListener();

                // A null texture shows the view's placeholder picture instead.
                if (model.Avatar.Value != null)
                {
                    SetAvatar();
                }
                else
                {
                    SetEmptyAvatar();
                }
            }
        }

        private void AddListener()
        {
            model.Avatar.ValueChanged += SetAvatar;
            model.TurnTimeLeft.ValueChanged += SetTimer;
        }

        private void RemoveListener()
        {
            if (model != null)
            {
                model.Avatar.ValueChanged -= SetAvatar;
                model.TurnTimeLeft.ValueChanged -= SetTimer;
            }
        }

        private void SetAvatar()
        {
            PlayerAvatarView.SetAvatar(model.Avatar.Value);
        }

        private void SetEmptyAvatar()
        {
            PlayerAvatarView.SetAvatar(null);
        }

        private void SetTimer()
        {
            // The full turn length from the table config is pushed first, because the view divides
            // by it to compute the timer fill.
            PlayerAvatarView.TurnTime = TableModel.TableConfig.Value.TurnMiliseconds;
            actuallTime = model.TurnTimeLeft.Value;

            PlayerAvatarView.SetTimer(model.TurnTimeLeft.Value);

            // Resetting lastTime makes the next Update subtract only the time since this server
            // value arrived.
            lastTime = DateTime.Now;
        }

        private void Update()
        {
            // The countdown only runs in PLAYING_GAME. lastTime is still refreshed below every
            // frame, so time spent in other states is not subtracted once play resumes.
            if (AppStateModel.FSM.CurrentState == AppStates.PLAYING_GAME)
            {
                if (actuallTime > 0)
                {
                    TimeSpan time = DateTime.Now - lastTime;
                    actuallTime -= (float)time.TotalMilliseconds;

                    // Example: at 7000 ms left the flag is cleared. When the time drops to 4990 ms
                    // on the local player's avatar, LowTimeSignal fires once. The opponent's
                    // avatar never fires it.
                    if (actuallTime > LOW_TIME_THRESHOLD)
                    {
                        lowTimeDistpatched = false;
                    }
                    else if (!lowTimeDistpatched && model.IsPlayer)
                    {
                        LowTimeSignal.Dispatch();
                        lowTimeDistpatched = true;
                    }

                    // Timeout is dispatched by either avatar. Because actuallTime is now zero or
                    // less, the outer check stops the countdown until SetTimer loads a positive
                    // value, so it fires once.
                    if (actuallTime <= 0)
                    {
                        Timeout();
                    }
                }
            }

            lastTime = DateTime.Now;
        }

        private void Timeout()
        {
            TimeoutSignal.Dispatch();
        }

        public void OpenPlayerProfile()
        {
            // Opens the profile of this avatar's user on the comparison tab.
            OpenPlayerProfileSignal.Dispatch(model.UserID.Value, PROFIL_TAB_TYPE.Comparision);
        }
    }
}
