/*
 * Supplies the visuals for a mega daily-bonus ticket. The ticket and shine sprites are fixed names
 * looked up in the texture repository, and there is no reward icon or value text. Title and reward
 * text share one colour, so a mega ticket looks the same whatever the day or the active day.
 */
using Assets.Scripts.Billiards.Modules.DailyBonus.Models;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.DailyBonus
{
	public class MegaTicketElementsFactory: IDailyBonusTicketElementsFactory
	{
		private TextureRepository textureRepository;
		private int day;

		public MegaTicketElementsFactory (TextureRepository textureRepository, int day)
		{
			this.textureRepository = textureRepository;
			this.day = day;
		}


    [Inject]
    public DailyBonusModel DailyBonusModel { get; set;}

		public Sprite GetRewardIcon() {
			// Mega tickets show no reward icon, so callers get null.
			return null;
		}

		public Sprite GetTicketImage() {
			return textureRepository.GetTextureByName("mega");
		}

		public string GetRewardValue() {
			return string.Empty;
		}

		public Sprite GetShineImage() {
			return textureRepository.GetTextureByName("shine_mega");
		}

		public Color GetTitleFontColor() {
			// RGBA components in the 0–1 range; unlike the normal and special tickets, alpha stays
			// 1 for past days.
			return new Color(0.270f, 0.156f, 0.000f, 1.0f);
		}

		public Color GetRewardFontColor() {
			return GetTitleFontColor(); // they're the same for now
		}

	}
}
