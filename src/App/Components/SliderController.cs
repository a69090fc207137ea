/*
 * Drives the UI Slider on the same object. UpdateSlider sets it to the fraction of XP earned
 * within the current level, and AnimateValue replays the current value from zero. Slider is cached
 * in Awake, so both calls need Awake to have run.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Billiards.App.Models;
using DG.Tweening;

namespace Assets.Scripts.Billiards.App.Components {
	public class SliderController : StrangeBehaviour {
		private Slider Slider;

        [Inject]
        public ConfigModel ConfigModel { get; set; }

        protected override void Awake()
        {
            base.Awake();
            Slider = GetComponent<Slider>();
        }

        public void AnimateValue(float delay = 0f)
        {
            // Completing any running tween first lets it reach its target, so the value read next
            // is the final one rather than a midway value.
            DOTween.Kill(Slider, true);
            float targetValue = Slider.value;
            Slider.value = 0f;
            DOTween.To(() => Slider.value, x => Slider.value = x, targetValue, 0.6f).SetDelay(delay).SetTarget(Slider);
        }

        public void UpdateSlider(GameTypes gameType, int actuallXp, int level)
        {
            if (level < ConfigModel.TableXPRequired[gameType].Count)
            {
                // Example: with thresholds [100, 250], level 1 and 175 XP, the slider shows
                // (175-100)/(250-100) = 0.5. Level 0 uses a previous threshold of 0, and levels at
                // or past the list's end show an empty slider.
                var ValueOfPreviousLvl = level - 1 >= 0 ? ConfigModel.TableXPRequired[gameType][level - 1] : 0;
                var xpForCurrentLevel = actuallXp - ValueOfPreviousLvl;
                var ValueForCurrentLvl = ConfigModel.TableXPRequired[gameType][level] - ValueOfPreviousLvl;
                Slider.value = (float)xpForCurrentLevel / ValueForCurrentLvl;
            }
            else
            {
                Slider.value = 0f;
            }
        }
	}
}
