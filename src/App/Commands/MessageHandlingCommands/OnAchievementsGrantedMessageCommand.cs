/*
 * Turns the reply's game_id into a GameTypes value and queues each entry of user_achievements
 * under that type in the pending model. It then marks the pending achievements as not yet checked.
 */
namespace Assets.Scripts.Billiards.App.Commands.MessageHandlingCommands
{
    using System.Collections.Generic;

    using Assets.Scripts.Billiards.App.Helpers;
    using Assets.Scripts.Billiards.App.Models;
    using Assets.Scripts.Billiards.App.Models.PlayerModels;

    using strange.extensions.command.impl;

    public class OnAchievementsGrantedMessageCommand : Command
    {
        [Inject]
        public string MessageParams { get; set; }

        [Inject]
        public PlayerGamestateModel PlayerGamestateModel { get; set; }

        [Inject]
        public PendingAchievementsModel PendingAchievementsModel { get; set; }

        public override void Execute()
        {
            var data = new JSON(this.MessageParams);
            this.Parse(data);
        }

        private void Parse(JSON achievements)
        {
            GameTypes type = this.GetGameType(achievements);
            // An empty list queues nothing but still sets AchievementsChecked to false.
            List<JSON> list = achievements.GetField("user_achievements").list;
            foreach (var model in list)
            {
                this.PendingAchievementsModel.Add(type, new AchievementModel(model));
            }

            // The flag is reset after all entries are added, so a reader that sees false finds the
            // full batch.
            this.PendingAchievementsModel.AchievementsChecked = false;
        }

        private GameTypes GetGameType(JSON achievements)
        {
            return GameTypesHelper.GetTypeEnum(achievements.GetField("game_id").str);
        }
    }
}
