/*
 * Shows chat messages in the bubble beside one player's avatar. StartAfterPool reads the assigned
 * player model to put the bubble on the right for anyone but the local player, then listens for
 * DisplayChatMessage until OnReturnToPool. Model is dereferenced there, so it must be set before
 * the pool starts the bubble. A message appears only if it comes from this bubble's player and
 * chat is enabled in settings.
 */
using Assets.Scripts.Billiards.Modules.Table.Multiplayer.PlayerAvatar.PlayerInformation;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Billiards.Modules.Settings;
using UnityEngine;
 
namespace Assets.Scripts.Billiards.Modules.Table.Chat
{
    public class ChatBubbleController : StrangeBehaviour, ISetPlayerModel, IPoolableBehaviour
    {
        [Inject]
        public PlayerGamestateModel PlayerGamestateModel { get; set; }

        [Inject]
        public DisplayChatMessage DisplayChatMessage { get; set; }

        [Inject]
        public SettingsModel SettingsModel { get; set; }

        [Inject]
        public ChatModel ChatModel { get; set; }

        [SerializeField]
        private ChatBubbleView ChatBubbleView;

        public void StartAfterPool()
        {
            this.ChatBubbleView.Right = !this.Model.IsPlayer;
            DisplayChatMessage.AddListener(DisplayMessage);
        }

        public void OnReturnToPool()
        {
            DisplayChatMessage.RemoveListener(DisplayMessage);
        }

        void DisplayMessage(int playerID, string obj)
        {
            if (this.Model.UserID == playerID && SettingsModel.ChatEnabled) {
                string message = obj;
                // The pop sound plays for other players' messages but not for the local player's
                // own.
                this.ChatBubbleView.playSoundOnPop = !(this.Model.UserID == PlayerGamestateModel.PlayerSocialModel.ID);
                this.ChatBubbleView.DisplayText(message);
            }
        }

        public PlayerInformationModel Model
        {
            get; set;
        }
    }
}
