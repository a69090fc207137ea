/*
 * A row in the achievements list. It holds one achievement's config and level, sets its title and
 * description IDs, animates a progress bar toward the level target, and shows the icon desaturated
 * until the achievement is complete. AchievementSprites is a serializable sprite list.
 */
using System.Collections.Generic;
using Assets.Scripts.Billiards.App.Components;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.PlayerProfile.Controllers.Achievements
{
	public class AchievementItem : StrangeBehaviour, IForceInject
	{
		[SerializeField]
		private Image achievementImage;

		[SerializeField]
		private VocabularyTextSetter achievementName;

		[SerializeField]
		private VocabularyTextSetter achievementDescription;

		[SerializeField]
		private ProgressController progressBar;

		[SerializeField]
		private Text progressLabel;

		[SerializeField]
		private Material desaturatedMaterial;

		[SerializeField]
		private Image background;

		public AchievementConfigData ConfigData
		{
			get
			{
				return configData;
			}
		}

		public int Level
		{
			get
			{
				return level;
			}
		}

		private AchievementConfigData configData;
		private int level;
		private int progress;

		public void SetOdd(bool odd)
		{
			background.enabled = odd;
		}

		public void SetConfigData(AchievementConfigData configData, int level)
		{
			this.configData = configData;
			this.level = level;

			// Title and description depend on the level. Progress is reset to 0 so a reused row
			// never shows the previous values.
			achievementName.IDS = configData.GetTitleIds(level);
			achievementDescription.IDS = configData.GetDescriptionIds(level);

			SetProgress(0);
		}

		public void SetProgress(int progress)
		{
			// The raw value is stored uncapped for IsCompleted. Only the local copy is clamped for
			// display.
			this.progress = progress;
			// A config with no levels uses a target of 1, which avoids dividing by zero. Example:
			// target 10 and progress 15 store 15, show 10/10, and fill the bar to 1.
			var max = configData.levels.Count == 0 ? 1 : configData.levels[level];
			progress = Mathf.Min(max, progress);

			progressBar.Value = 0f;
			// The bar is reset to 0 and its previous tween, which uses progressBar as target, is
			// killed. The new tween then rises from 0 over 0.8 s.
			DOTween.Kill(progressBar);
			TweenerCore<float, float, FloatOptions> progressTween = DOTween.To(
				delegate { return progressBar.Value; }, delegate(float x) { progressBar.Value = x; },
				(float)progress / (float)max, 0.8f);
			progressTween.target = progressBar;

			SetProgressLabel(progress, max);
			SetImageSaturation();
		}

		private void SetProgressLabel(int progress, int max)
		{
			progressLabel.text = progress + "/" + max;
		}

		public void SetIcon(Sprite sprite)
		{
			achievementImage.sprite = sprite;
		}

		public void SetImageSaturation()
		{
			// A null material makes the Image use its default material, so completed items show in
			// full colour.
			achievementImage.material = IsCompleted() ? null : desaturatedMaterial;
		}

		public bool IsCompleted()
		{
			return configData.IsCompleted(progress, level);
		}
	}

	[System.Serializable]
	public class AchievementSprites
	{
		public List<Sprite> sprites;
	}
}
