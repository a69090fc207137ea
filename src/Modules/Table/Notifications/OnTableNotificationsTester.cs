/*
 * Fires table notification signals on demand. DispatchCurrentEvent sends NotificationSignal using
 * the values in the public fields. The other methods send the pick-color, pushout and
 * after-pushout signals, which take no arguments. All the signals are injected, so these methods
 * work only after injection.
 */
namespace Assets.Scripts.Billiards.Modules.Table.Notifications
{
    using Common.Helpers;
    using Signals;

    public class OnTableNotificationsTester : StrangeBehaviour
    {
        #region InjectionSection  -----------------------------------------------------------
        [Inject]
        public NotificationSignal NotificationSignal { get; set; }

        [Inject]
        public BlackBallPickColorSignal BlackBallPickColor { get; set; }

        [Inject]
        public PushoutSignal PushoutSignal { get; set; }

        [Inject]
        public AfterPushoutSignal AfterPushoutSignal { get; set; }
        #endregion

        /// <summary>
        /// type, side and ballInHand are passed unchanged as the three arguments of
        /// NotificationSignal.
        /// </summary>
        public NotificationTypes type;

        public int side;

        public bool ballInHand;

        public void DispatchCurrentEvent()
        {
            NotificationSignal.Dispatch(type, side, ballInHand);
        }

        public void DispatchPickColor()
        {
            BlackBallPickColor.Dispatch();
        }

        public void DispatchPushoutSignal()
        {
            PushoutSignal.Dispatch();
        }

        public void DispatchAfterPushoutSignal()
        {
            AfterPushoutSignal.Dispatch();
        }
    }
}
