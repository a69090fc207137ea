/*
 * Toggles the shared chat open flag and plays a click sound on each click. It also keeps its own
 * GameObject active only while chat is enabled in settings, tracking that setting from
 * StartAfterPool to OnReturnToPool.
 */
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.Services;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.Modules.Settings;

namespace Assets.Scripts.Billiards.Modules.Table.Chat
{
    public class ChatButton : StrangeBehaviour, IPoolableBehaviour {

        [Inject]
        public PlayButtonClickSoundSignal PlayButtonClickSoundSignal { get; set; }

        [Inject]
        public ChatModel ChatModel { get; set; }
        
        [Inject]
        public SettingsModel SettingsModel { get; set; }

        
	    public void StartAfterPool()
	    {
            SettingsModel.ChatEnabled.ValueChanged += onDisabledChanged;
            // Applies the current setting once, because the subscription only sees later changes.
            onDisabledChanged();
		}

		public void OnReturnToPool()
		{
            SettingsModel.ChatEnabled.ValueChanged -= onDisabledChanged;
		}

        void onDisabledChanged() {
            // The handler stays subscribed while the object is inactive, so turning chat back on
            // reactivates the button.
            this.gameObject.SetActive(SettingsModel.ChatEnabled);
        }
       
        public void OpenChat()
        {
            // Each click flips the flag, so a second click closes what the first opened.
            this.ChatModel.IsOpened.Value = !this.ChatModel.IsOpened.Value;
            PlayButtonClickSoundSignal.Dispatch();
        }
    }
}
