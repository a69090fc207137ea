/*
 * Drives a result-screen level display: a level label, a slider showing progress through the
 * current level, and a gained-XP label. SetLevel must run before SetXp or UpdateLevelBar, because
 * both read currentLevel to choose that level's XP span from ConfigModel.TableXPRequired.
 * UpdateLevelBar builds one tween sequence that fills the bar and, for each level crossed, refills
 * it from zero while UpdateLevel advances the label and plays particles.
 */
using Assets.Scripts.Billiards.Modules.Table.Multiplayer.PlayerAvatar.PlayerInformation;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.Modules.Table.Signals;

namespace Assets.Scripts.Billiards.Modules.Table.Multiplayer.ResultScreen
{
    public class LevelBarController : StrangeBehaviour, IPlayerResults
    {
        private bool isPlayer;

        [SerializeField]
        private Text LvlText;

        [SerializeField]
        private Text XPGained;

        [SerializeField]
        private Slider SliderBar;

        [SerializeField]
        private ParticleSystem levelUpParticles;

        private int currentLevel;

        [Inject]
        public ConfigModel ConfigModel { get; set; }

        [Inject]
        public PlayLevelUpSoundSignal PlayLevelUpSoundSignal { get; set; }

        public void SetLevel(int level)
        {
            currentLevel = level;
            LvlText.text = level.ToString();
        }

        public void SetXp(int xp, GameTypes gameType)
        {
            SliderBar.value = BarProgress(gameType, xp, currentLevel);
        }

        public void SetXpGained(int xp)
        {
            // Only positive gains pop in, scaling from zero to full size over one second; zero or
            // negative gains show an empty label.
            if (xp > 0)
            {
                XPGained.transform.localScale = new Vector3(0f, 0f, 0f);
                XPGained.transform.DOScale(1f, 1f).SetEase(Ease.OutBounce);
            }
            XPGained.text = xp > 0 ? "+" + xp : string.Empty;
        }

        public void UpdateLevelBar(GameTypes gameType, int actuallXp)
        {
            int lvl = currentLevel;
            float percentage;

            Sequence s = DOTween.Sequence();

            percentage = BarProgress(gameType, actuallXp, lvl);

            var anim = DOTween.To(() => SliderBar.value,
                x => SliderBar.value = x, percentage > 1 ? 1 : percentage, 0.6f).SetTarget(SliderBar);
            s.Append(anim);

            // Stops at the last configured level so the table is never indexed past its end; each
            // pass means the XP reached the previous level's threshold.
            while (lvl + 1 < ConfigModel.TableXPRequired[gameType].Count && BarProgress(gameType, actuallXp, lvl) >= 1)
            {
                lvl++;
                percentage = BarProgress(gameType, actuallXp, lvl);

                // This getter sets the slider to zero when the tween starts, so each new level
                // fills from empty, and OnStart advances the label in step.
                anim = DOTween.To(() => SliderBar.value = 0, x => SliderBar.value = x,
                    percentage > 1 ? 1 : percentage, 0.6f)
                    .OnStart(UpdateLevel).SetTarget(SliderBar);

                s.Append(anim);
            }

            s.Play();
        }

        private void UpdateLevel()
        {
            currentLevel++;
            SetLevel(currentLevel);

            levelUpParticles.gameObject.SetActive(true);
            levelUpParticles.Play();

            if (isPlayer)
            {
                PlayLevelUpSoundSignal.Dispatch();
            }
        }

        /// <summary>
        /// Fraction between the previous level's threshold and this level's, with level 0 counting
        /// from 0. For example, thresholds [100, 300], level 1 and XP 200 give (200-100)/(300-100)
        /// = 0.5. A result of 1 or more means the level is passed.
        /// </summary>
        private float BarProgress(GameTypes gameType, int actuallXp, int level)
        {
            float levelMax = level - 1 >= 0 ?
                ConfigModel.TableXPRequired[gameType][level - 1] : 0;
            float xpInThisLevel = actuallXp - levelMax;
            float xpToLevelUp = ConfigModel.TableXPRequired[gameType][level] - levelMax;

            return xpInThisLevel / xpToLevelUp;
        }

        public void Init(bool isCurrentPlayer, PlayerGameResultsModel resultsModel, PlayerInformationModel playerInformationModel)
        {
            // The level-up sound in UpdateLevel plays only when this is true.
            this.isPlayer = isCurrentPlayer;
        }
    }
}
