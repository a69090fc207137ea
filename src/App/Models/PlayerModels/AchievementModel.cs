/*
 * Achievement entry built from a JSON object that holds an id and optional level and progress
 * fields.
 */
namespace Assets.Scripts.Billiards.App.Models.PlayerModels
{
    public class AchievementModel
    {
        public int Id;
        public int Level = 0;
        public int Progress = 0;

        private AchievementModel()
        {
            
        }

        public AchievementModel(JSON achievementParams)
        {
            // Reads id, level and progress in turn; id is read without a HasField check, unlike
            // the other two fields.
            ParseAchievementId(achievementParams);
            ParseAchievementLevel(achievementParams);
            ParseAchievementProgress(achievementParams);
        }

        private void ParseAchievementId(JSON achievementParams)
        {
            Id = (int) achievementParams.GetField("id").n;
        }

        private void ParseAchievementLevel(JSON achievementParams)
        {
            if (achievementParams.HasField("level"))
            {
                // The numeric JSON value is read from n and truncated to int; without "level", the
                // default of 0 stays.
                Level = (int) achievementParams.GetField("level").n;
            }
        }

        private void ParseAchievementProgress(JSON achievementParams)
        {
            // Missing progress counts as 1, not 0, unlike a missing level.
            Progress = achievementParams.HasField("progress") ? (int) achievementParams.GetField("progress").n : 1;
        }
    }
}
