/*
 * Reads the active cue id from the player_info section of the injected JSON and looks it up among
 * the shop's cue items. When the item is found, it dispatches the change-my-cue signal with it.
 */
using Assets.Scripts.Billiards.Modules.Shop.Models;
using Assets.Scripts.Billiards.Modules.Table.Signals;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.Modules.Table.Commands.Multiplayer.Cue
{
    public class ParseMyActuallCueCommand : Command
    {

        [Inject]
        public JSON Data { get; set; }
        [Inject]
        public ShopModel ShopModel { get; set; }
        [Inject]
        public ChangeMyCueSignal ChangeMyCueSignal { get; set; }

        public override void Execute()
        {
            var cue_id = Data["player_info"]["active_cue"].str;
            var model = ShopModel.cueShopItemsModel.Get(cue_id);
            // An id the shop does not know produces no signal, so the current cue stays as it is.
            if (model != null)
            {
                ChangeMyCueSignal.Dispatch(model);
            }
        }
    }
}
