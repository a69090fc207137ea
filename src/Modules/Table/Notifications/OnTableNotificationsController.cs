/*
 * Shows in-game notification pop-ups for a pooled table. It subscribes to gameplay signals in
 * StartAfterPool, turns each event into a prefab built through Injector, and hands it to
 * notificationView; answer, timeout and game-end signals hide the current pop-up. Texts are
 * vocabulary keys formed from the event's message name plus a _YS or _OS suffix for the local or
 * other side, and some fault types are worded from the opposite side. State fields remember the
 * last event type, move and player, so repeats are dropped and the code can tell when a move
 * message is due. OnReturnToPool removes the subscriptions and resets this state.
 */
namespace Assets.Scripts.Billiards.Modules.Table.Notifications
{
    using App.Components;
    using App.Helpers.Vocabulary;
    using App.Models;
    using App.Models.PlayerModels;
    using App.Services;
    using App.Signals;
    using Common.Helpers;
    using DG.Tweening;
    using Model;
    using SignalsData;
    using strange.extensions.injector.api;
    using System.Collections.Generic;
    using Tables.Buttons;
    using Tables.Buttons.Elements;
    using UnityEngine;
    using Signals;

    /// <summary>
    /// StartAfterPool and OnReturnToPool must come in pairs, since they add and remove the same
    /// eight listeners.
    /// </summary>
    public class OnTableNotificationsController : StrangeBehaviour, IPoolableBehaviour
    {
        #region InjectionSection  -----------------------------------------------------------
        [Inject]
        public FirstNotificationModel NotificationModel { get; set; }

        [Inject]
        public PlayerGamestateModel GamestateModel { get; set; }

        [Inject]
        public TableModel TableModel { get; set; }

        [Inject]
        public AnsweredSignal AnsweredSignal { get; set; }

        [Inject]
        public TimeoutSignal TimeoutSignal { get; set; }

        [Inject]
        public IVocabularyService Vocabulary { get; set; }

        [Inject]
        public IInjector Injector { get; set; }

        [Inject]
        public NotificationSignal NotificationSignal { get; set; }

        [Inject]
        public BlackBallPickColorSignal BlackBallPickColor { get; set; }

        [Inject]
        public PushoutSignal PushoutSignal { get; set; }

        [Inject]
        public AfterPushoutSignal AfterPushoutSignal { get; set; }

        [Inject]
        public SnookerFaulSignal SnookerFaulSignal { get; set; }

        [Inject]
        public OnGameEndedSignal OnGameEndedSignal { get; set; }

        #endregion -----------------------------------------------------------


        /// <summary>
        /// Player whose turn it was at the last recorded event; it is compared with
        /// TableModel.PlayerTurnID to detect a change of turn.
        /// </summary>
        private int lastEventPlayerID;

        /// <summary>
        /// Null until the first recorded notification after pooling; only a change of this type
        /// lets OnNotification build a new pop-up.
        /// </summary>
        private NotificationTypes? lastEventID;

        /// <summary>
        /// GameMoveId at the last recorded event; together with lastEventID and lastEventPlayerID
        /// it identifies an exact repeat.
        /// </summary>
        private int lastGameMoveID;

        [SerializeField]
        GameObject afterPushoutPrefab;

        [SerializeField]
        GameObject pushoutPrefab;

        [SerializeField]
        GameObject simpleNotificationPrefab;

        [SerializeField]
        GameObject twoTextNotificationPrefab;

        [SerializeField]
        GameObject blackBallColorNotification;

        [SerializeField]
        GameObject dynamicNotification;

        [SerializeField]
        private GameObject makeAnswertPrefab;

        [SerializeField]
        OnTableNotificationsView notificationView;

        /// <summary>
        /// While true, the next OnNotification call is consumed and clears the flag without showing
        /// anything; a snooker-foul prompt or a white-in-hand message sets it.
        /// </summary>
        private bool blockNotification = false;

        /// <summary>
        /// The B_EVENT_START text is shown only once per pooling cycle; later start events show the
        /// move message instead.
        /// </summary>
        private bool breakMessageShown = false;

        private bool yourTurnMessageShown = false;

        /// <summary>
        /// Fault types whose message is worded from the opposite side: CheckSwitchSideForIDS flips
        /// the side before choosing the _YS or _OS key.
        /// </summary>
        private List<NotificationTypes> SwitchSideIDS;

        public OnTableNotificationsController() : base()
        {
            var switchSideTypes = new List<NotificationTypes>();

            switchSideTypes.Add(NotificationTypes.BS_FAULT_RB_WHITE_IN_HOLE);
            switchSideTypes.Add(NotificationTypes.BS_FAULT_RB_COLOR_IN_HOLE);
            switchSideTypes.Add(NotificationTypes.B8_FAULT_OPEN_WHITE_IN_HOLE);
            switchSideTypes.Add(NotificationTypes.B8_FAULT_CLOSE_WHITE_IN_HOLE);
            switchSideTypes.Add(NotificationTypes.B8_FAULT_CLOSE_WHITE_HIT_OPONENT);
            switchSideTypes.Add(NotificationTypes.B9_FAULT_CLOSE_WHITE_IN_HOLE);
            switchSideTypes.Add(NotificationTypes.B9_FAULT_OPEN_WHITE_IN_HOLE);
            switchSideTypes.Add(NotificationTypes.B8UK_FAULT_CLOSE_WHITE_IN_HOLE);
            switchSideTypes.Add(NotificationTypes.B8UK_FAULT_OPEN_WHITE_IN_HOLE);

            SwitchSideIDS = switchSideTypes;
        }

        public void StartAfterPool()
        {
            NotificationSignal.AddListener(OnNotification);
            BlackBallPickColor.AddListener(OnBlackBallPickColor);
            PushoutSignal.AddListener(OnPushout);
            AfterPushoutSignal.AddListener(OnAfterPushoutSignal);
            SnookerFaulSignal.AddListener(OnSnookerFaulSignal);
            AnsweredSignal.AddListener(OnAnswered);
            TimeoutSignal.AddListener(OnTimeoutSignal);
            OnGameEndedSignal.AddListener(OnGameEnded);

            // Shows the stored first notification after 1.5 seconds through the same path as
            // signalled ones, so it goes through the same block and repeat checks.
            DOVirtual.DelayedCall(1.5f, () => {
                OnNotification(NotificationModel.Notification, NotificationModel.Side, NotificationModel.WhiteInHand);
            });
        }

        public void OnReturnToPool()
        {
            NotificationSignal.RemoveListener(OnNotification);
            BlackBallPickColor.RemoveListener(OnBlackBallPickColor);
            PushoutSignal.RemoveListener(OnPushout);
            AfterPushoutSignal.RemoveListener(OnAfterPushoutSignal);
            SnookerFaulSignal.RemoveListener(OnSnookerFaulSignal);
            AnsweredSignal.RemoveListener(OnAnswered);
            TimeoutSignal.RemoveListener(OnTimeoutSignal);
            OnGameEndedSignal.RemoveListener(OnGameEnded);

            // Resetting lets a reused instance start fresh: the break message can show again, and
            // no old event suppresses the first one.
            lastEventID = null;
            lastEventPlayerID = 0;
            lastGameMoveID = 0;
            blockNotification = false;
            breakMessageShown = false;
            yourTurnMessageShown = false;
        }

        private void OnGameEnded(string obj)
        {
            // Game end, timeout and an answer all hide the current notification through the view.
            notificationView.Hide(false);
        }

        private void OnTimeoutSignal()
        {
            notificationView.Hide(false);
        }

        private void OnAnswered(GameLogicAnswers arg1, int arg2)
        {
            notificationView.Hide(false);
        }

        private void OnBlackBallPickColor()
        {
            var notificationPrefab = createBlackBallPickColorNotification();
            notificationView.Show(notificationPrefab);
        }

        private void OnPushout()
        {
            // Only the player whose turn it is gets the pushout choice; the turn ID is compared as
            // an int with the local social model ID.
            if ((int)TableModel.PlayerTurnID == GamestateModel.PlayerSocialModel.ID)
            {
                var notificationPrefab = createPushoutNotification();
                PrepareMakeAnswer(notificationPrefab);

                // Recording the move and player makes the turn-change checks in OnNotification
                // treat this prompt as the latest event, while lastEventID keeps its value.
                lastGameMoveID = TableModel.GameMoveId;
                lastEventPlayerID = (int)TableModel.PlayerTurnID;
            }
        }

        private void OnAfterPushoutSignal()
        {
            if ((int)TableModel.PlayerTurnID == GamestateModel.PlayerSocialModel.ID)
            {
                var notificationPrefab = createAfterPushoutNotification();
                PrepareMakeAnswer(notificationPrefab);

                lastGameMoveID = TableModel.GameMoveId;
                lastEventPlayerID = (int)TableModel.PlayerTurnID;
            }
        }

        private void OnSnookerFaulSignal(SnookerFaulSignalData data, int side)
        {
            NotificationTypes type = (NotificationTypes)data.EventID;

            // A free ball overrides the fault text; otherwise the fault's sided text is used,
            // flipped for switch-side fault types.
            string mainMessageIDS = data.FreeBall ? "IDS_BS_FREE_BALL" : CheckSwitchSideForIDS(type, side);
            string subMessageIDS = "IDS_BS_ACTION_CHOOSE";

            var notificationPrefab = Assets.Scripts.Common.Helpers.GameObjectHelper.InstantiateWithSubPrefabs(dynamicNotification, Injector);
            notificationPrefab.GetComponent<TwoFieldTextView>().SetTexts(mainMessageIDS, subMessageIDS);

            InGameNotificationController buttonConroller = notificationPrefab.GetComponent<InGameNotificationController>();

            // Nominate is offered only on a free ball; Continue and Pass are always activated.
            if (data.FreeBall)
            {
                buttonConroller.NominateButton.gameObject.SetActive(true);
            }

            buttonConroller.ContinueButton.gameObject.SetActive(true);

            buttonConroller.PassButton.gameObject.SetActive(true);

            // Repeat is activated and enabled unless the repeat shot is locked; in that case only
            // the Continue button component is explicitly enabled.
            if (!data.RepeatShotLocked)
            {
                buttonConroller.RepeatButton.gameObject.SetActive(true);
                buttonConroller.RepeatButton.enabled = true;
            }
            else
            {
                buttonConroller.ContinueButton.enabled = true;
            }

            // The next OnNotification call is swallowed, leaving this choice prompt in place of
            // whatever that call would have shown.
            blockNotification = true;

            // Injected before ChangeBackgroundInButton, so its injected members are set when that
            // method runs.
            Injector.Inject(buttonConroller);
            buttonConroller.ChangeBackgroundInButton();

            PrepareMakeAnswer(notificationPrefab);
        }

        private void OnNotification(NotificationTypes notification, int side, bool whiteInHand)
        {
            if (blockNotification)
            {
                blockNotification = false;
                return;
            }

            // Drops an exact repeat: the same event type on the same move with the same player to
            // act.
            if (notification == lastEventID &&
                TableModel.GameMoveId == lastGameMoveID &&
                lastEventPlayerID == (int)TableModel.PlayerTurnID)
            {
                return;
            }

            // Set from the current turn before the switch, so the B_EVENT_NONE test of
            // !yourTurnMessageShown reads this value rather than the one left by the previous
            // event.
            yourTurnMessageShown = TableModel.IsMyTurn();

            // Only a change of event type builds a pop-up; the same type on a later move falls
            // through and leaves the last-event fields unchanged.
            if (lastEventID == null || lastEventID.Value != notification)
            {
                GameObject notificationPrefab = null;

                string mainMessageIDS = CheckSwitchSideForIDS(notification, side);
                string subMessageIDS;

                switch (notification)
                {
                    case NotificationTypes.B_EVENT_START:
                        if (!breakMessageShown)
                        {
                            notificationPrefab = createSimpleNotification(mainMessageIDS);
                            breakMessageShown = true;
                        }
                        else if (lastEventPlayerID != (int)TableModel.PlayerTurnID)
                        {
                            // After the first break, a start event announces the move only when
                            // the turn has passed to a different player; side picks the _YS or _OS
                            // key.
                            notificationPrefab = createSimpleNotification(GetSidedNotificationIDS("GAMEPLAY_MOVE", side));
                            yourTurnMessageShown = true;
                        }
                        break;
                    case NotificationTypes.B_EVENT_NONE:
                        // && binds tighter than ||, so this reads: (last event was B_CALL_POCKET
                        // and it is my turn and no move message was shown) or the player to act
                        // has changed.
                        if (lastEventID == NotificationTypes.B_CALL_POCKET &&
                            TableModel.IsMyTurn() && !yourTurnMessageShown 
                            || lastEventPlayerID != (int)TableModel.PlayerTurnID)
                        {
                            notificationPrefab = createSimpleNotification(GetSidedNotificationIDS("GAMEPLAY_MOVE", side));
                            yourTurnMessageShown = true;
                        }
                        break;
                    case NotificationTypes.B8_EVENT_TABLE_CLOSE:
                        // The text depends on the group the local player was given; if PlayerBalls
                        // is neither FULL nor HALF, no pop-up is shown.
                        if (TableModel.PlayerBalls == EBallType.BALL_TYPE_FULL)
                            notificationPrefab = createSimpleNotification("IDS_B8_EVENT_TABLE_CLOSE_SOLIDS");

                        if (TableModel.PlayerBalls == EBallType.BALL_TYPE_HALF)
                            notificationPrefab = createSimpleNotification("IDS_B8_EVENT_TABLE_CLOSE_STRIPES");
                        break;
                    case NotificationTypes.B8UK_EVENT_TABLE_CLOSE:
                        if (TableModel.PlayerBalls == EBallType.BALL_TYPE_FULL)
                            notificationPrefab = createSimpleNotification("IDS_B8UK_EVENT_TABLE_CLOSE_RED");

                        if (TableModel.PlayerBalls == EBallType.BALL_TYPE_HALF)
                            notificationPrefab = createSimpleNotification("IDS_B8UK_EVENT_TABLE_CLOSE_YELLOW");
                        break;
                    default:
                        // White in hand adds a sub text with side -1, which words it by whose turn
                        // it is; blockNotification then swallows the next notification.
                        if (whiteInHand)
                        {
                            blockNotification = true;
                            subMessageIDS = GetNotificationIDS(NotificationTypes.B8_EVENT_WHITE_IN_HAND, -1);
                            notificationPrefab = createTwoTextFieldNotification(mainMessageIDS, subMessageIDS);
                        }
                        else
                        {
                            notificationPrefab = createSimpleNotification(mainMessageIDS);
                        }
                        break;
                }

                if (notificationPrefab != null)
                {
                    // Passed a 3f argument, unlike the answer prompts, which go through
                    // PrepareMakeAnswer and are shown without one.
                    notificationView.Show(notificationPrefab, 3f);
                }

                // Recorded even when no pop-up was built, so later repeats and turn changes are
                // measured against this event.
                lastGameMoveID = TableModel.GameMoveId;
                lastEventID = notification;
                lastEventPlayerID = (int)TableModel.PlayerTurnID;
            }
        }

        private string CheckSwitchSideForIDS(NotificationTypes notification, int side)
        {
            if (SwitchSideIDS.Contains(notification))
            {
                string idsString = notification.MessageIDS();
                // Any side other than 0 maps to 0: side 1 becomes 0, and side 0 becomes 1.
                int switchedSide = side == 0 ? 1 : 0;

                return GetNotificationIDS(idsString, switchedSide);
            }

            return GetNotificationIDS(notification.MessageIDS(), side);
        }

        private GameObject createPushoutNotification()
        {
            GameObject notificationPrefab = Assets.Scripts.Common.Helpers.GameObjectHelper.InstantiateWithSubPrefabs(pushoutPrefab, Injector);

            return notificationPrefab;
        }

        private GameObject createAfterPushoutNotification()
        {
            GameObject notificationPrefab = Assets.Scripts.Common.Helpers.GameObjectHelper.InstantiateWithSubPrefabs(afterPushoutPrefab, Injector);

            return notificationPrefab;
        }


        private GameObject createSimpleNotification(string text)
        {
            GameObject notificationPrefab = Assets.Scripts.Common.Helpers.GameObjectHelper.InstantiateWithSubPrefabs(simpleNotificationPrefab, Injector);
            // The simple prefab takes a vocabulary key, not display text, and the key is assigned
            // to the VocabularyTextSetter in its children.
            notificationPrefab.GetComponentInChildren<VocabularyTextSetter>().IDS = text;

            return notificationPrefab;
        }

        private GameObject createTwoTextFieldNotification(string mainText, string subText)
        {
            GameObject notificationPrefab = Assets.Scripts.Common.Helpers.GameObjectHelper.InstantiateWithSubPrefabs(twoTextNotificationPrefab, Injector);
            notificationPrefab.GetComponent<TwoFieldTextView>().SetTexts(mainText, subText);

            return notificationPrefab;
        }

        private GameObject createBlackBallPickColorNotification()
        {
            GameObject notificationPrefab = Assets.Scripts.Common.Helpers.GameObjectHelper.InstantiateWithSubPrefabs(blackBallColorNotification, Injector);

            return notificationPrefab;
        }

        private GameObject createDecisionNotification(string mainText, string subText)
        {
            // Builds a dynamic notification with both texts and enables all four button components
            // without activating their GameObjects; the two methods below do the same.
            GameObject notificationPrefab = Assets.Scripts.Common.Helpers.GameObjectHelper.InstantiateWithSubPrefabs(dynamicNotification, Injector);
            notificationPrefab.GetComponent<TwoFieldTextView>().SetTexts(mainText, subText);

            InGameNotificationController buttonConroller = notificationPrefab.GetComponent<InGameNotificationController>();
            buttonConroller.ContinueButton.enabled = true;
            buttonConroller.NominateButton.enabled = true;
            buttonConroller.PassButton.enabled = true;
            buttonConroller.RepeatButton.enabled = true;

            return notificationPrefab;
        }

        private GameObject createSnookerNotification(string mainText, string subText)
        {
            GameObject notificationPrefab = Assets.Scripts.Common.Helpers.GameObjectHelper.InstantiateWithSubPrefabs(dynamicNotification, Injector);
            notificationPrefab.GetComponent<TwoFieldTextView>().SetTexts(mainText, subText);

            InGameNotificationController buttonConroller = notificationPrefab.GetComponent<InGameNotificationController>();
            buttonConroller.ContinueButton.enabled = true;
            buttonConroller.NominateButton.enabled = true;
            buttonConroller.PassButton.enabled = true;
            buttonConroller.RepeatButton.enabled = true;

            return notificationPrefab;
        }

        private GameObject createLongNominateNotification(string mainText, string subText)
        {
            GameObject notificationPrefab = Assets.Scripts.Common.Helpers.GameObjectHelper.InstantiateWithSubPrefabs(dynamicNotification, Injector);
            notificationPrefab.GetComponent<TwoFieldTextView>().SetTexts(mainText, subText);

            InGameNotificationController buttonConroller = notificationPrefab.GetComponent<InGameNotificationController>();
            buttonConroller.ContinueButton.enabled = true;
            buttonConroller.NominateButton.enabled = true;
            buttonConroller.PassButton.enabled = true;
            buttonConroller.RepeatButton.enabled = true;

            return notificationPrefab;
        }

        private string GetNotificationIDS(string notification, int side)
        {
            string ids = GetSidedNotificationIDS(notification, side);

            // Falls back to the unsided key when the vocabulary lacks the sided one: for message
            // name X on the local side this gives IDS_X_YS if present, otherwise IDS_X.
            return Vocabulary.HasIDS(ids) ? ids : "IDS_" + notification;
        }

        private string GetNotificationIDS(NotificationTypes notification, int side)
        {
            // Unlike the string overload, this returns the sided key without checking the
            // vocabulary.
            return GetSidedNotificationIDS(notification.MessageIDS(), side);
        }

        private string GetSidedNotificationIDS(string notification, int side)
        {
            // Side -1 decides by turn, giving _YS when the player to act is the local player and
            // _OS otherwise; any other side value is compared with TableModel.PlayerSide.
            if (side == -1)
            {
                return (int)TableModel.PlayerTurnID == GamestateModel.PlayerSocialModel.ID ? "IDS_" + notification + "_YS" : "IDS_" + notification + "_OS";
            }
            else
            {
                return TableModel.PlayerSide == side ? "IDS_" + notification + "_YS" : "IDS_" + notification + "_OS";
            }
        }

        private void PrepareMakeAnswer(GameObject answer)
        {
            GameObject makeanswerPrefab = Assets.Scripts.Common.Helpers.GameObjectHelper.InstantiateWithSubPrefabs(makeAnswertPrefab, Injector);
            // The answer object is handed to the wrapper and deactivated, so only the make-answer
            // wrapper is shown at first.
            makeanswerPrefab.GetComponent<MakeAnswertController>().Answer = answer;
            answer.SetActive(false);

            notificationView.Show(makeanswerPrefab);
        }
    }
}
