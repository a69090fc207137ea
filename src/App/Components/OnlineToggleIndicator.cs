/*
 * Shows or hides an online indicator image and switches a vocabulary text key between the online
 * and offline IDS strings. The status starts as online, so Start shows the online text until
 * SetToggle is called.
 */
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Assets.Scripts.Billiards.App.Components {
	public class OnlineToggleIndicator : StrangeBehaviour {

		[SerializeField]
		public Image onlineIndicatorImage;
		[SerializeField]
		public VocabularyTextSetter onlineState;

		private bool currentConnectionStatus = true;

		protected override void Start()
		{
			base.Start();

			if (onlineState != null) {
				onlineState.IDS = GetConnectionStatusText ();
			}
		}

		public void SetToggle(bool isOnline){
			// The stored status changes only when the image exists, so without an image the text
			// keeps its previous key.
			if (onlineIndicatorImage != null && onlineIndicatorImage.gameObject != null) {
				onlineIndicatorImage.gameObject.SetActive (isOnline);
				currentConnectionStatus = isOnline;
			}
			if (onlineState != null) {
				onlineState.IDS = GetConnectionStatusText ();
			}
		}

		private string GetConnectionStatusText(){
			return currentConnectionStatus ? "IDS_CONNECTION_ONLINE" : "IDS_CONNECTION_OFFLINE";
		}
	}
}
