/*
 * Turns an opponent invitation message into an invitation notification and queues it in the lobby
 * notification manager.
 */
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.Modules.Notifications;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.App.Commands.MessageHandlingCommands
{
    public class OnInviteOponentMessageCommand : Command
    {
        [Inject]
        public string MessageParams { get; set; }
        [Inject]
        public LobbyNotificationManagerModel LobbyNotificationManager { get; set; }
        [Inject]
        public NewNotificationSignal<InviteFromOponentNotification> NewNotification { get; set; }

        public override void Execute()
        {
            JSON data = new JSON(MessageParams);
            // The notification is only queued here; the manager decides when it is shown.
            LobbyNotificationManager.EnqueueNotification(InviteFromOponentNotification.FromJSON(data));
        }
    }
}
