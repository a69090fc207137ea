/*
 * Opens a single reconnecting modal when any of the three connectors begins reconnecting.
 */
using Assets.Scripts.Billiards.App.ModalWindowsManager;
using Assets.Scripts.Billiards.App.ModalWindowsManager.Elements;
using Assets.Scripts.Billiards.App.WindowManager;

namespace Assets.Scripts.Billiards.App.Commands.Logic
{
    public class SGSReconnectionBeginCommand : SGSAbstractCommand
    {
        [Inject]
        public ModalWindowConstructor ModalWindowConstructor { get; set; }

        protected override void OnGamestateConnectorAction()
        {
            CreateReconnectionNotification();
        }

        protected override void OnTableConnectorAction()
        {
            CreateReconnectionNotification();
        }

        protected override void OnCupConnectorAction()
        {
            CreateReconnectionNotification();
        }

        private void CreateReconnectionNotification()
        {
            // The ReconnectionNotificationActive flag stops several connectors that reconnect at
            // once from stacking duplicate windows. It is set before the window is created, and
            // the success and table-disconnect commands clear it.
            if (!LogicConnectionStatusModel.ReconnectionNotificationActive)
            {
                var titleElement = new TitleTextDialogWindowElement("IDS_RECONNECTING");
                var contentElement = new ReconnectContentWindowElement();

                LogicConnectionStatusModel.ReconnectionNotificationActive = true;
                // The title carries the IDS_RECONNECTING key, which the success command searches
                // for to find and close this window.
                ModalWindowConstructor.CreateModalWindow(Window.MODAL, titleElement, contentElement);
            }
        }
    }
}
