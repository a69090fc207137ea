/*
 * Handles a buy-cue reply. For a reply without an error, it notes the currently active cue, waits
 * for PlayerInfoUpdated, and dispatches the reply to be parsed as player info. When the update
 * arrives, it looks up the now-active cue and dispatches BoughtCueUpdated with the new and old
 * shop items. The command is retained between those two steps.
 */
namespace Assets.Scripts.Billiards.App.Commands.MessageHandlingCommands
{
    using Assets.Scripts.Billiards.App.Callbacks;
    using Assets.Scripts.Billiards.App.Helpers;
    using Assets.Scripts.Billiards.App.Models.PlayerModels;
    using Assets.Scripts.Billiards.App.Signals;
    using Assets.Scripts.Billiards.Modules.Shop.Models;
    using Assets.Scripts.Billiards.Modules.Shop.ValueObjects;
    using Assets.Scripts.Common.Helpers;

    using strange.extensions.command.impl;

    using UnityEngine;

    public class OnBuyCueMessageCommand : Command
    {
        /// <summary>
        /// Holds the cue that was active before the parse, for OnPlayerInfoUpdated to read.
        /// </summary>
        private ShopCueItemVO oldActiveCue;

        [Inject]
        public string MessageParams { get; set; }

        [Inject]
        public ParsePlayerInfoSignal ParsePlayerInfo { get; set; }

        [Inject]
        public PlayerInfoUpdatedSignal PlayerInfoUpdated { get; set; }

        [Inject]
        public PlayerGamestateModel PlayerGamestate { get; set; }

        [Inject]
        public ShopModel ShopModel { get; set; }

        [Inject]
        public BoughtCueUpdatedSignal BoughtCueUpdated { get; set; }

        [Inject]
        public AppsFlyerService AppsFlyerService { get; set; }

        public override void Execute()
        {
            var data = new JSON(this.MessageParams);
            // An error reply returns before Retain and before any listener is added, so nothing is
            // left pending.
            if (data.HasField("error"))
            {
                Debug.Log("OnBuyCueMessageCommand ERROR!");
                return;
            }

            this.Retain();
            string currentCueId = this.GetCurrentActiveCueId();
            // The old cue is captured before the dispatch, because parsing the player info can
            // change ActiveCue.
            this.oldActiveCue = this.GetCueItemFromId(currentCueId);
            this.PlayerInfoUpdated.AddListener(this.OnPlayerInfoUpdated);
            this.ParsePlayerInfo.Dispatch(data);
        }

        /// <summary>
        /// This expects Execute to have captured oldActiveCue and called Retain first.
        /// </summary>
        public void OnPlayerInfoUpdated()
        {
            // The listener is removed first, so later player-info updates do not run this again.
            this.PlayerInfoUpdated.RemoveListener(this.OnPlayerInfoUpdated);
            string currentCueId = this.GetCurrentActiveCueId();
            ShopCueItemVO newActiveCueItem = this.GetCueItemFromId(currentCueId);
            // If either cue has no shop item, no signal is sent, but the command is still
            // released. The signal is sent even when the active cue did not change.
            if (newActiveCueItem != null && this.oldActiveCue != null)
            {
                this.SendBoughtSignal(newActiveCueItem, this.oldActiveCue);
            }

            // This balances the Retain in Execute.
            this.Release();
        }

        private void SendBoughtSignal(ShopCueItemVO currentCue, ShopCueItemVO oldCue)
        {
            var vo = new ActiveCuesVO();
            vo.currentActiveCue = currentCue;
            vo.oldActiveCue = oldCue;
            this.BoughtCueUpdated.Dispatch(vo);
        }

        private string GetCurrentActiveCueId()
        {
            return PlayerGamestate.PlayerInventoryModel.ActiveCue;
        }

        private ShopCueItemVO GetCueItemFromId(string id)
        {
            return this.ShopModel.cueShopItemsModel.Get(id);
        }
    }
}
