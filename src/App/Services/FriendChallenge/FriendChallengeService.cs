/*
 * Sends friend-challenge messages (invite, accept, cancel) through the gamestate message channel
 * and routes the matching incoming messages to injected signals. InitHandlers must run before any
 * Send method, since it stores the gamestate service as the handler the senders use and registers
 * one signal per incoming message type. Each outgoing payload is a JSON string holding the game
 * type's string form and the opponent's ID, and an invitation adds more fields.
 */
using Assets.Scripts.Billiards.App.Helpers;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.Signals;

namespace Assets.Scripts.Billiards.App.Services.FriendChallenge
{
    public class FriendChallengeService : IFriendChallengeService, IGamestateServiceHandler
    {
        private IMessageHandler messageHandler { get; set; }

        [Inject]
        public OnInviteOponentMessageSignal OnInviteOponent { get; set; }

        [Inject]
        public OnCancelInviteMessageSignal OnCancelInvite { get; set; }

        [Inject]
        public OnAcceptInviteMessageSignal OnAcceptInvite { get; set; }

        [Inject]
        public OnChallengeMessageSignal OnChallenge { get; set; }

        public void InitHandlers(global::Assets.Scripts.Billiards.App.Services.GamestateService gamestateService)
        {
            // The gamestate service both receives the handler registrations and sends the outgoing
            // messages below.
            messageHandler = gamestateService;
            // Each incoming message type is paired with its own signal.
            messageHandler.AddMessageHandler(LogicMessage.INVITE_OPONENT, OnInviteOponent);
            messageHandler.AddMessageHandler(LogicMessage.CANCEL_INVITE, OnCancelInvite);
            messageHandler.AddMessageHandler(LogicMessage.ACCEPT_INVITE, OnAcceptInvite);
            messageHandler.AddMessageHandler(LogicMessage.CHALLENGE, OnChallenge);
        }

        public void SendInvitation(FriendSocialModel friendModel, GameTypes gameType)
        {
            // The game type is sent in its string form from GameTypesHelper, not as the enum
            // value.
            var gameID = GameTypesHelper.GetTypeString(gameType);

            var jsonData = new JSON();
            jsonData.AddField("game_id", gameID);
            // These key strings make up the payload read by name at the other end, so any renamed
            // key changes the message format.
            jsonData.AddField("oponent_id", friendModel.ID);
            // Only an invitation carries the friend's UID, avatar URL and nickname along with the
            // ID.
            jsonData.AddField("opponent_uid", friendModel.UID);
            jsonData.AddField("opponent_img_url", friendModel.AvatarURL);
            jsonData.AddField("opponent_name", friendModel.Nickname);
            messageHandler.SendMessage(LogicMessage.INVITE_OPONENT, jsonData.ToString());
        }

        public void SendChallengeAcceptation(int userID, GameTypes gameType)
        {
            var gameID = GameTypesHelper.GetTypeString(gameType);

            var jsonData = new JSON();
            jsonData.AddField("game_id", gameID);
            // Acceptance and cancellation carry only the game ID and the opponent's user ID.
            jsonData.AddField("oponent_id", userID);
            messageHandler.SendMessage(LogicMessage.ACCEPT_INVITE, jsonData.ToString());
        }

        public void SendChallengeCancelation(int userID, GameTypes gameType)
        {
            var gameID = GameTypesHelper.GetTypeString(gameType);

            var jsonData = new JSON();
            jsonData.AddField("game_id", gameID);
            jsonData.AddField("oponent_id", userID);
            messageHandler.SendMessage(LogicMessage.CANCEL_INVITE, jsonData.ToString());
        }
    }
}
