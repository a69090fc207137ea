/*
 * Sends one preset chat message per click. Start uses MessageToSend as the label's IDS value. A
 * click applies a rate limit, sends the message through TableService, displays it locally for the
 * sender, closes the chat panel and plays a click sound.
 */
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.command.impl;
using Assets.Scripts.Billiards.Modules.Table.Services;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using System;

namespace Assets.Scripts.Billiards.Modules.Table.Chat
{
    public class SelectMessageButton : StrangeBehaviour {
        [Inject]
        public PlayButtonClickSoundSignal PlayButtonClickSoundSignal { get; set; }

        [Inject]
        public PlayerGamestateModel PlayerGamestateModel { get; set; }

        [Inject]
        public TableService TableService { get; set; }

        [Inject]
        public ChatModel ChatModel { get; set; }

        [Inject]
        public DisplayChatMessage DisplayChatMessage { get; set; }


        public string MessageToSend;

        [SerializeField]
        Assets.Scripts.Billiards.App.Components.VocabularyTextSetter Text;

        protected override void Start()
        {
            base.Start();
            Text.IDS = MessageToSend;
        }

        public void OnClick()
        {
            
            // More than 10 seconds since the last click resets the count, so the limit applies
            // only to bursts.
            if (DateTime.Now.Subtract(this.ChatModel.lastMessageTime).TotalSeconds > 10)
            {
                this.ChatModel.numberOfMessagesAfterLastCleanUp = 0;
            }
            // With a limit of 3, clicks at 0, 2 and 4 seconds send. A fourth click at 8 seconds is
            // dropped.
            if (this.ChatModel.numberOfMessagesAfterLastCleanUp < this.ChatModel.MessageLimit)
            {
                this.ChatModel.numberOfMessagesAfterLastCleanUp++;
                TableService.SendChatMessage(PlayerGamestateModel.PlayerSocialModel.ID, MessageToSend);
                // The sender's own bubble is shown through the same signal other players' messages
                // use.
                DisplayChatMessage.Dispatch(PlayerGamestateModel.PlayerSocialModel.ID, MessageToSend);
            }
            // Updated even for dropped clicks. So after a drop at 8 seconds, a click at 15 is
            // still dropped, and only one at 26 resets the count.
            this.ChatModel.lastMessageTime = DateTime.Now;
            // The panel closes on every click, whether or not the message was sent.
            this.ChatModel.IsOpened.Value = false;
            PlayButtonClickSoundSignal.Dispatch();
        }
    }   
}
