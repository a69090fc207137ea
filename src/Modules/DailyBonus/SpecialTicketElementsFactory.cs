/*
 * Supplies the visuals for a special daily-bonus ticket. The ticket sprite switches to its
 * collected form once the day index is below the model's ActiveDay, the shine sprite is fixed, and
 * no reward icon or value text is shown. Title and reward text share one colour, which is faded to
 * alpha 0.33 for past days.
 */
using Assets.Scripts.Billiards.Modules.DailyBonus.Models;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.DailyBonus
{
	public class SpecialTicketElementsFactory: IDailyBonusTicketElementsFactory
	{
		private TextureRepository textureRepository;
		private int day;

		public SpecialTicketElementsFactory (TextureRepository textureRepository,int day)
		{
			this.textureRepository = textureRepository;
			this.day = day;
		}

    [Inject]
    public DailyBonusModel DailyBonusModel { get; set;}

		public Sprite GetRewardIcon() {
			return null;
		}

		public Sprite GetTicketImage() {
			// A day equal to ActiveDay is still shown uncollected; for example, day 3 with
			// ActiveDay 3 gets "special".
			if (this.day >= this.DailyBonusModel.ActiveDay) {
				return textureRepository.GetTextureByName("special");
			}
			return textureRepository.GetTextureByName("collected_special");
		}

		public string GetRewardValue() {
			return string.Empty;
		}

		public Sprite GetShineImage() {
			return textureRepository.GetTextureByName("shine_special");
		}

		public Color GetTitleFontColor() {
			Color color =  new Color(0.078f, 0.368f, 0.043f, 1.0f);
			if (this.day < this.DailyBonusModel.ActiveDay)
				color.a = 0.33f;
			return color;
		}

		public Color GetRewardFontColor() {
			return GetTitleFontColor(); // they're the same for now
		}

	}
}
