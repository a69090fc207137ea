/*
 * Collects the child SocketController components in Start and forwards fill, show and hide calls
 * to them by index. Indexes at or past the number of sockets are ignored.
 */
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Table.BallsSlot
{
	internal class SocketsBarController : StrangeBehaviour
	{
		private SocketController[] sockets;

		protected override void Start() {
			base.Start();
			sockets = GetComponentsInChildren<SocketController>();
		}

		public void fillSocket(int socketIndex, Sprite sprite) {
			// An index at or past the socket count does nothing, so callers need no bounds check
			// of their own.
			if (socketIndex < sockets.Length) {
				sockets[socketIndex].fillSocket(sprite);
			}
		}

		public void hideSocket(int socketIndex) {
			if (socketIndex < sockets.Length) {
				sockets[socketIndex].hide();
			}
		}

		public void showSocket(int socketIndex) {
			if (socketIndex < sockets.Length) {
				sockets[socketIndex].show();
			}
		}

		public int length() {
			return sockets.Length;
		}

		public void setVisibilityOn(bool value) {
			// Toggles every Image under the bar, socket images included. Turning it on therefore
			// re-shows hidden sockets, which is why showBarView refreshes right after.
			var images = GetComponentsInChildren<Image>();
			foreach (var image in images) {
				image.enabled = value;
			}
		}

	}
}
