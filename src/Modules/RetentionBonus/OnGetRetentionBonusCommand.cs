/*
 * Reads the server's JSON reply into RetentionBonusModel. Each field is applied only when its key
 * is present, so a missing key leaves the model's earlier value untouched.
 */
using strange.extensions.command.impl;
using System;

namespace Assets.Scripts.Billiards.Modules.RetentionBonus
{
    public class OnGetRetentionBonusCommand : Command
    {
        [Inject]
        public RetentionBonusModel RetentionBonusModel { get; set; }

        [Inject]
        public string ServerMessage { get; set; }

        public override void Execute()
        {
            var json = new JSONObject(ServerMessage);
            if (json.HasField("remainingTime"))
            {
                var nextBonusInSeconds = json.GetField("remainingTime").n;
                // Relative seconds become an absolute local time; for example, 3600 gives a time
                // one hour after now.
                RetentionBonusModel.NextBonusWillBeAvaliableAt = DateTime.Now.AddSeconds(nextBonusInSeconds); 
            }
            if (json.HasField("nextBonusType"))
            {
                var nextBonusType = json.GetField("nextBonusType").str;
                RetentionBonusModel.NextBonusType = nextBonusType;
            }
            if (json.HasField("nextBonusCount"))
            {
                var nextBonusCount = json.GetField("nextBonusCount").n;
                // The cast truncates toward zero, so 2.9 becomes 2.
                RetentionBonusModel.NextBonusCount = (int)nextBonusCount;
            }
            if (json.HasField("claimedFree"))
            {
                var claimedFree = json.GetField("claimedFree").n;
                // Any positive number counts as claimed, while 0 or a negative value means not
                // claimed.
                RetentionBonusModel.ClaimedFree = claimedFree > 0;
            }
        }
    }
}
