/*
 * Applies the total winnings from a "highscores" list to the player and to any matching playing
 * friends, then signals that parsing finished. Each list item is handled on its own by
 * SetTotalWinningsFor, and the signal is sent only after the whole list is processed.
 */
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.Signals;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.App.Commands.MessageHandlingCommands
{
    public class OnFriendsTotalWinningsCommand : Command
    {
        [Inject]
        public PlayerFriendsModel PlayerFriendsModel { get; set; }
        [Inject]
        public PlayerGamestateModel GamestateModel { get; set; }
        [Inject]
        public FinishedParsingTotalWinningsSignal FinishedParsingTotalWinningsSignal { get; set; }

        [Inject]
        public string Message { get; set; }
        
        public override void Execute()
        {
            var data = new JSON(Message);
            ParseTotalWinningsForFriends(data);
            FinishedParsingTotalWinningsSignal.Dispatch();
        }

        private void ParseTotalWinningsForFriends(JSON totalWinningsData)
        {
            JSON totalWinnings = totalWinningsData.GetField("highscores");
            for(int i = 0; i < totalWinnings.list.Count; i++)
            {
                JSON item = totalWinnings.list[i];
                SetTotalWinningsFor(item);       
            }
        }

        /// <summary>
        /// A user id can match both the local player and a friend; both checks run independently.
        /// </summary>
        private void SetTotalWinningsFor(JSON totalWinningsItem)
        {
            var totalWinnings = (long)totalWinningsItem.GetField("total_winnings").n;
            var userId = (int)totalWinningsItem.GetField("user_id").n;

            if (userId == GamestateModel.PlayerSocialModel.ID)
            {
                // The player's own winnings are only ever raised: with 500 stored and 300 received
                // the value stays 500, and with 700 received it becomes 700.
                if (GamestateModel.PlayerSocialModel.Winnings < totalWinnings)
                {
                    GamestateModel.PlayerSocialModel.Winnings = totalWinnings;
                }
            }

            // Friends' winnings are overwritten unconditionally; if there is no friends dictionary
            // or the id is unknown, the item is skipped.
            if (PlayerFriendsModel.PlayingFriends != null && PlayerFriendsModel.PlayingFriends.ContainsKey(userId))
            {
                PlayerFriendsModel.PlayingFriends[userId].Winnings = totalWinnings;
            }
        }
    }
}
