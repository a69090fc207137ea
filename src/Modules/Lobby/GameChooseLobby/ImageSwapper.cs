/*
 * At Start, puts the serialized sprite on the first Image found on this object or its children.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.Billiards.Modules.Lobby.GameChooseLobby
{
	public class ImageSwapper : StrangeBehaviour
	{
		[SerializeField] private Sprite image;
	
		protected override void Start()
		{
			base.Start();
			SwappImage();
		}

		private void SwappImage()
		{
			// GetComponentInChildren checks this GameObject before its children.
			var combainImage = GetComponentInChildren<Image>();
			combainImage.sprite = image;
		}
	}
}
