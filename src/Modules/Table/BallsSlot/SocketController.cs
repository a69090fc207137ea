/*
 * Wraps one socket image. Filling assigns a sprite and enables the image, while show and hide only
 * toggle the image and keep its sprite.
 */
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Table.BallsSlot
{
	class SocketController : StrangeBehaviour {
		[SerializeField]
		private Image socketField;

		public void fillSocket (Sprite sprite) {
			socketField.sprite = sprite;
			show();
		}

		public void show() {
			socketField.enabled = true;
		}

		public void hide() {
			socketField.enabled = false;
		}
	}
}
