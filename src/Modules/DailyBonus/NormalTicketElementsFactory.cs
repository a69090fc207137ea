/*
 * Builds the visuals for a normal daily-bonus ticket by comparing its day index with the model's
 * ActiveDay. Earlier days count as collected: they get the collected sprite, no reward icon, and
 * text faded to alpha 0.33. Other days read the first GUARANTEED reward of that day, where coins
 * get a day-numbered icon and a formatted amount and any other item gets no icon and empty text.
 * DailyBonusModel must be injected and DailyBonusDays filled before the reward methods run.
 */
using Assets.Scripts.Billiards.App.Services;
using Assets.Scripts.Billiards.Modules.DailyBonus.Models;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.DailyBonus
{
	public class NormalTicketElementsFactory: IDailyBonusTicketElementsFactory
	{
		private TextureRepository textureRepository;
		private int day;

		public NormalTicketElementsFactory (TextureRepository textureRepository, int day)
		{
			this.textureRepository = textureRepository;
			this.day = day;
		}

		[Inject]
		public DailyBonusModel DailyBonusModel { get; set; }

		[Inject]
		public IVocabularyService VocabularyService { get; set; }

		public Sprite GetRewardIcon() {
			// Past days return before the reward lookup, so their rewards are never read here.
			if (this.day < this.DailyBonusModel.ActiveDay) {
				return null;
			}

			IDailyBonusDay dailyBonusDay = this.DailyBonusModel.DailyBonusDays[day];
			// Takes the first guaranteed reward. A day without a GUARANTEED entry throws
			// KeyNotFoundException, and an empty list throws ArgumentOutOfRangeException.
			IDailyBonusReward reward = dailyBonusDay.Rewards[DailyBonusRewardTypes.GUARANTEED][0];
			if (reward.Item == DailyBonusRewardItemType.COINS) {
				return GetCoinsReward();
			}

			return null;
		}

		public Sprite GetTicketImage() {
			// A day equal to ActiveDay still counts as not collected; for example, day 3 with
			// ActiveDay 3 shows "normal".
			if (this.day >= this.DailyBonusModel.ActiveDay) {
				return textureRepository.GetTextureByName("normal");
			}
			return textureRepository.GetTextureByName("collected_normal");
		}

		private Sprite GetCoinsReward() {
			// The icon name carries the day index; for example, day 2 looks up coins_reward_2.
			string name = "coins_reward_" + day;
			return textureRepository.GetTextureByName(name);
		}

		public string GetRewardValue() {
			// Unlike GetRewardIcon, this reads the reward for past days too, so every day index
			// needs an entry.
			IDailyBonusDay dailyBonusDay = this.DailyBonusModel.DailyBonusDays[day];
			IDailyBonusReward reward = dailyBonusDay.Rewards[DailyBonusRewardTypes.GUARANTEED][0];
			if (reward.Item == DailyBonusRewardItemType.COINS) {
				return GalsaroHelpers.RealGalsaroWithFormat(reward.Quantity);
			}
			return string.Empty;
		}

		public Sprite GetShineImage() {
			return textureRepository.GetTextureByName("shine_normal");
		}

		public Color GetTitleFontColor() {
			Color color = new Color(0.207f, 0.250f, 0.282f, 1.0f);
			if (this.day < this.DailyBonusModel.ActiveDay) {
				// Only alpha changes for collected days; the RGB stays the same.
				color.a = 0.33f;
			}
			return color;
		}

		public Color GetRewardFontColor() {
			return GetTitleFontColor(); // they're the same for now
		}


	}
}
