/*
 * Refreshes a cue card's status display from a shop cue item.
 */
using Assets.Scripts.Billiards.Modules.Shop.Models;

namespace Assets.Scripts.Billiards.App.Models.CueItemCard
{
    public interface ICueCardStatusBox
    {
        void UpdateStatus(ShopCueItemVO cueItemVO);
    }
}
