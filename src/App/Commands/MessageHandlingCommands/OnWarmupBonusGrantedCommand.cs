/*
 * Marks the warmup bonus to be shown and stores the first match prize from the message, truncated
 * to int, in the player's extras.
 */
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.App.Commands.MessageHandlingCommands
{
    public class OnWarmupBonusGrantedCommand : Command
    {
        [Inject]
        public string Message { get; set; }

        [Inject]
        public PlayerGamestateModel PlayerGamestateModel { get; set; }

        public override void Execute()
        {
            JSONObject data = new JSONObject(Message);
            PlayerGamestateModel.PlayerGamestate.ExtrasModel.ShouldShowWarmupBonus = true;
            PlayerGamestateModel.PlayerGamestate.ExtrasModel.FirstMatchPrize = (int)data.GetField("first_match_prize").n;
        }
    }
}
