/*
 * Routes a tap on a shop cue. A cue the player does not own starts a purchase attempt, an owned
 * cue that is not active is activated, and tapping the cue that is already active does nothing.
 */
using Assets.Scripts.Billiards.App.Analytics.Helper;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.Services.Item;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.Modules.Shop.Models;
using strange.extensions.command.impl;

namespace Assets.Billiards.App.Commands.Items
{
    public class CueItemSelectedCommand : Command
    {
        [Inject]
        public ShopCueItemVO cueItemVO { get; set; }

        [Inject]
        public PurchasePlaces PurchasePlaces { get; set; }

        [Inject]
        public PlayerGamestateModel PlayerGamestateModel { get; set; }

        [Inject]
        public ActivateCueSignal ActivateCueSignal { get; set; }

        [Inject]
        public CuePurchaseAttemptSignal CuePurchaseAttemptSignal { get; set; }

        public override void Execute()
        {
            // Ownership is checked first, so a cue missing from the inventory goes to purchase
            // even if its id equals ActiveCue.
            if (DoNotHaveACue(cueItemVO.Id))
            {
                CuePurchaseAttemptSignal.Dispatch(cueItemVO, PurchasePlaces);
            }
            else if (CanActivateCue(cueItemVO.Id))
            {
                ActivateCueSignal.Dispatch(cueItemVO.Id);
            }
        }

        private bool CanActivateCue(string itemId)
        {
            // Ids are compared as strings; an id equal to ActiveCue is not dispatched again.
            return PlayerGamestateModel.PlayerInventoryModel.ActiveCue != itemId;
        }

        private bool DoNotHaveACue(string itemId)
        {
            return !PlayerGamestateModel.PlayerInventoryModel.Cues.Contains(itemId);
        }
    }
}
