/*
 * Fills a list with one item per achievement for the selected game type. Setting GameType rebuilds
 * the list from scratch: the old children are destroyed first. Every achievement that is shown in
 * the profile and applies to that game then gets an item with its level, progress and alternating
 * row shading. It also gets an icon when sprites are configured for its id. PlayerProfile must be
 * set before GameType, because the statistics are read from it.
 */
using System.Collections.Generic;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.PlayerProfile.Controllers.Achievements
{
	public class AchievementsController : StrangeBehaviour
	{
		[SerializeField]
		private GameObject achievementItemPrefab;

		[SerializeField]
		private RectTransform list;

		[SerializeField]
		private List<AchievementSprites> achievementSprites = new List<AchievementSprites>();

		[Inject]
		public AchievementsConfigModel AchievementsConfigModel { get; set; }

		private GameTypes gameType;

		public NotifiableValue<PlayerProfileModel> PlayerProfile { get; set; }

		public GameTypes GameType
		{
			get { return gameType; }
			set
			{
				gameType = value;
				ShowAchievements();
			}
		}

		private void ShowAchievements()
		{
			for (int i = list.childCount - 1; i >= 0; i--)
			{
				Destroy(list.GetChild(i).gameObject);
			}

			PlayerProfileGameStatisticsModel statistics = PlayerProfile.Value.gamesStatistics[gameType];
			bool odd = true;
			foreach (AchievementConfigData configData in AchievementsConfigModel.achievements)
			{
				if (!configData.showInProfile || !configData.gameTypes.Contains(gameType))
				{
					continue;
				}

				int progress = statistics.GetAchievementProgress(configData.Id);
				int level = GetLevel(configData, progress);

				GameObject itemObject = Instantiate(achievementItemPrefab);
				itemObject.transform.SetParent(list, false);
				AchievementItem item = itemObject.GetComponent<AchievementItem>();
				item.SetConfigData(configData, level);
				item.SetProgress(progress);
				item.SetOdd(odd);
				if (configData.Id < achievementSprites.Count)
				{
					List<Sprite> sprites = achievementSprites[configData.Id].sprites;
					// Mathf.Min caps the index: with 3 sprites, level 5 uses sprites[2].
					item.SetIcon(sprites[Mathf.Min(level, sprites.Count - 1)]);
				}
				odd = !odd;
			}
		}

		// The level shown is the first one not completed yet, or the last one.
		private static int GetLevel(AchievementConfigData configData, int progress)
		{
			int level = 0;
			// With 3 levels and progress that completes levels 0 and 1, level stops at 2. It never
			// passes Count - 1, even when every level is completed.
			while (level < configData.levels.Count - 1 && configData.IsCompleted(progress, level))
			{
				level++;
			}
			return level;
		}
	}
}
