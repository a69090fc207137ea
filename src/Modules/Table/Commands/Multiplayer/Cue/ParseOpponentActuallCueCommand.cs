/*
 * Reads a player-info message and, when its user_id matches the table's current opponent, builds a
 * cue item from the shop catalog entry for that player's active cue and dispatches it through the
 * opponent-cue signal. The payload and models arrive by injection, so Execute relies on them being
 * bound before it runs.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.Modules.Shop.Models;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.Multiplayer.PlayerAvatar.PlayerInformation;
using Assets.Scripts.Billiards.Modules.Table.Signals;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.Modules.Table.Commands.Multiplayer.Cue
{
    public class ParseOpponentActuallCueCommand : Command
    {
        [Inject]
        public JSON Data { get; set; }
        [Inject]
        public ShopModel ShopModel { get; set; }
        [Inject]
        public ChangeOpponentCueSignal ChangeOpponentCueSignal { get; set; }
        [Inject]
        public TableConnectionModel TableConnectionModel { get; set; }

        public override void Execute()
        {
            var user_id = (int) Data["user_id"].n;
            // Messages about any other user are dropped without a signal.
            if (user_id == TableConnectionModel.OpponentUserID)
            {
                var cue_id = Data["player_info"]["active_cue"].str;
                var def_model = ShopModel.cueShopItemsModel.Get(cue_id);
                // An active cue id that the catalog can't find ends the command with no dispatch.
                if (def_model == null)
                {
                    return;
                }
                var model = new ShopCueItemVO
                {
                    Id = def_model.Id,
                    PowerBonus = def_model.PowerBonus,
                    RulerBonus = def_model.RulerBonus,
                    SpinBonus = def_model.SpinBonus
                };
                
                // Personalized values replace the catalog bonuses, with "aim" feeding RulerBonus;
                // without this field Level is never assigned.
                if (Data.HasField("personalized_cue"))
                {
                    var cupgrade = Data["personalized_cue"];
                    model.Level = (int)cupgrade["lvl"].n;
                    model.PowerBonus = cupgrade["power"].n;
                    model.SpinBonus = cupgrade["spin"].n;
                    model.RulerBonus = cupgrade["aim"].n;
                }

                ChangeOpponentCueSignal.Dispatch(model);
            }
        }
    }
}
