/*
 * Fills one player's slot on the results screen with the name text and the avatar texture centred
 * in the avatar image. It shows a highlight object only for the winner and a flag image only when
 * that player conceded. All four references come from the inspector.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.Billiards.App.Components {
	public class ResultsScreenAvatarController : MonoBehaviour {
		[SerializeField]
		GameObject Highlight;
		[SerializeField]
		Image ConcedeFlag;
		[SerializeField]
		Text PlayerName;
		[SerializeField]
		AvatarRawImage PlayerAvatar;

		public void SetPlayerName(string name) {
			PlayerName.text = name;
		}

		public void SetAvatar(Texture avatar) {
			PlayerAvatar.SetCenterTexture (avatar);
		}

		public void ActiveWinnerElements(bool isWinner) {
			Highlight.SetActive (isWinner);
		}

		public void ActiveConcedeFlag(bool playerConceded) {
			ConcedeFlag.gameObject.SetActive (playerConceded);
		}
	}
}
