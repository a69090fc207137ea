/*
 * Queues achievements per game type until they are read, with an optional read-and-clear, plus a
 * flag that records whether achievements were checked.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Billiards.App.Models.PlayerModels
{
    public class PendingAchievementsModel
    {
        public Dictionary<GameTypes, List<AchievementModel>> pendingAchievements;

        public PendingAchievementsModel()
        {
            pendingAchievements = new Dictionary<GameTypes, List<AchievementModel>>();
            AchievementsChecked = false;
        }

        public bool AchievementsChecked { get; set; }

        public void Add(GameTypes gameType, AchievementModel achievement)
        {
            // Creates the list for a game type on first use, so Add works for any new type;
            // duplicate achievements are kept.
            if (!pendingAchievements.ContainsKey(gameType))
            {
                pendingAchievements.Add(gameType, new List<AchievementModel>());
            }

            pendingAchievements[gameType].Add(achievement);
        }

        /// <summary>
        /// A list for gameType must already exist from an earlier Add, or the indexer throws
        /// KeyNotFoundException. With withRemoval the caller gets a copy and the stored list is
        /// emptied. Without it the caller gets the live list, which later Adds and clears change.
        /// </summary>
        public List<AchievementModel> GetPendingAchievements(GameTypes gameType, bool withRemoval = false)
        {
            List<AchievementModel> result;

            if (withRemoval)
            {
                result = new List<AchievementModel>(pendingAchievements[gameType]);
                pendingAchievements[gameType].Clear();
            }
            else
            {
                result = pendingAchievements[gameType];
            }

            return result;
        }

        public void Remove(GameTypes? gameTypes = null)
        {
            // With null, every game type is removed together with its key. With a given type, only
            // that list is emptied and the key is kept, and the call throws if that type was never
            // added.
            if (gameTypes == null)
            {
                pendingAchievements.Clear();
            }
            else
            {
                pendingAchievements[(GameTypes)gameTypes].Clear();
            }
        }

        public bool HasPendingAchievements(GameTypes gameType)
        {
            // Works for any type: a missing key and an empty list both give false.
            if (pendingAchievements.ContainsKey(gameType))
            {
                return pendingAchievements[gameType].Count != 0;
            }

            return false;
        }
    }
}
