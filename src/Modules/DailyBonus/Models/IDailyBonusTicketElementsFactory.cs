/*
 * Supplies the sprites, reward text and font colours that a daily bonus ticket is drawn with.
 */
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.DailyBonus.Models {
	public interface IDailyBonusTicketElementsFactory {
		Sprite GetRewardIcon();
		Sprite GetTicketImage();
		string GetRewardValue();
		Sprite GetShineImage();
		Color GetTitleFontColor();
		Color GetRewardFontColor();
	}
}
