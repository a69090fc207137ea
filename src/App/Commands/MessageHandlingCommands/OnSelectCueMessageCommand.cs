/*
 * Reports a change of the active cue after the server confirms a selection. Execute notes the cue
 * that is active before the update and subscribes to the player-info-updated signal. It then has
 * the message parsed into the player info and retains the command. When the update arrives,
 * OnPlayerInfoUpdated looks up the new active cue, dispatches both cues as an ActiveCuesVO and
 * releases the command.
 */
using Assets.Scripts.Billiards.App.Helpers;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.Modules.Shop.Models;
using Assets.Scripts.Billiards.Modules.Shop.ValueObjects;
using strange.extensions.command.impl;
using UnityEngine;
using Assets.Scripts.Billiards.App.Models.PlayerModels;

namespace Assets.Scripts.Billiards.App.Commands.MessageHandlingCommands
{
    public class OnSelectCueMessageCommand : Command
    {
        [Inject]
        public string MessageParams { get; set; }
        [Inject]
        public ParsePlayerInfoSignal ParsePlayerInfo { get; set; }
        [Inject]
        public PlayerInfoUpdatedSignal PlayerInfoUpdated { get; set; }
        [Inject]
        public SelectedCueUpdatedSignal SelectedCueUpdated { get; set; }
        [Inject]
        public PlayerGamestateModel PlayerGamestate { get; set; }
        [Inject]
        public ShopModel ShopModel { get; set; }

        /// <summary>
        /// Stores the cue that was active before parsing, for comparison in OnPlayerInfoUpdated.
        /// </summary>
        private ShopCueItemVO oldActiveCueItem;

        public override void Execute()
        {
            var data = new JSON(MessageParams);

            if (data.HasField("error"))
            {
                Debug.Log("OnSelectCue ERROR!");
                // Returning before Retain means an error message needs no Release and dispatches
                // nothing.
                return;
            }
            
            Retain();

            // The old cue must be read before the parse signal, since parsing updates the active
            // cue.
            string oldActiveCueId = GetCurrentActiveCueId();
            oldActiveCueItem = GetCueItemFromId (oldActiveCueId);
            // Subscribed before dispatching the parse, so an update raised synchronously during
            // parsing is still caught.
            PlayerInfoUpdated.AddListener(OnPlayerInfoUpdated);
            ParsePlayerInfo.Dispatch(data);
        }

        public void OnPlayerInfoUpdated()
        {
            // Unsubscribes before doing anything else so that later player info updates do not
            // reach a finished command.
            PlayerInfoUpdated.RemoveListener(OnPlayerInfoUpdated);

            string currentActiveCueId = GetCurrentActiveCueId();
            ShopCueItemVO currentActiveCueItem = GetCueItemFromId(currentActiveCueId);

            // The signal fires only when both cues exist in the shop model, including when the
            // same cue stays active.
            if(currentActiveCueItem != null && oldActiveCueItem != null)
            {
                SendSelectedSignal(currentActiveCueItem, oldActiveCueItem);
            }

            // Releases the retain taken in Execute.
            Release();
        }

        void SendSelectedSignal( ShopCueItemVO currentCue, ShopCueItemVO oldCue)
        {

            ActiveCuesVO vo = new ActiveCuesVO();
            vo.currentActiveCue = currentCue;
            vo.oldActiveCue = oldCue;
            SelectedCueUpdated.Dispatch(vo);
        }

        private string GetCurrentActiveCueId()
        {
            return PlayerGamestate.PlayerInventoryModel.ActiveCue;
        }

        private ShopCueItemVO GetCueItemFromId(string id)
        {
            return ShopModel.cueShopItemsModel.Get(id);
        }
    }
}
