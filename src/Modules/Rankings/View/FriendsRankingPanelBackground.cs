/*
 * Shows or hides a row's background image: a null sprite disables the Image, and any other sprite
 * is assigned and the Image enabled.
 */
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Rankings.View
{
	public class FriendsRankingPanelBackground : StrangeBehaviour
	{
		[SerializeField]
		private Image panelBackground;

		public virtual void SetImageSprite(Sprite background)
		{
			if(background == null)
			{
				panelBackground.enabled = false;
			}
			else
			{
				panelBackground.sprite = background;
				panelBackground.enabled = true;
			}
		}
	}
}
