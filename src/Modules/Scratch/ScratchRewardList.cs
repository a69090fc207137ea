/*
 * When it starts, builds one list entry for each reward in the injected ScratchModel. Each entry
 * is a prefab instance placed under this object and given the formatted reward quantity plus the
 * sprite at the same index in RewardIcons. If the entry has a highlighter, it also gets that index
 * as its symbol number. RewardIcons must be assigned before Start runs.
 */
using Assets.Scripts.Common.Helpers;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Scratch
{
    public class ScratchRewardList : StrangeBehaviour, IForceInject
    {
        //Model

        [Inject]
        public ScratchModel ScratchModel { get; set; }

        //Reward icon

        [SerializeField]
        private GameObject ListElementPrefab;

        /// <summary>
        /// Indexed in parallel with ScratchModel.Rewards, so it needs at least as many sprites as
        /// there are rewards, or CreateRewardIcon throws.
        /// </summary>
        public List<Sprite> RewardIcons { get; set; }

        //Lifecycle
        protected override void Start()
        {
            base.Start();
            CreateRewardIcons();
        }

        private void CreateRewardIcons()
        {
            for (int i = 0; i < ScratchModel.Rewards.Count; i++)
            {
                CreateRewardIcon(i);
            }
        }

        private void CreateRewardIcon(int rewardNumber)
        {
            var rewardIconObject = Instantiate(ListElementPrefab);
            // Passing false keeps the prefab's local position and scale instead of preserving its
            // world placement.
            rewardIconObject.transform.SetParent(transform, false);
            var rewardIcon = rewardIconObject.GetComponent<ScratchRewardIcon>();
            rewardIcon.Description = GalsaroHelpers.RealGalsaroWithFormat(ScratchModel.Rewards[rewardNumber].quantity);
            rewardIcon.Icon = RewardIcons[rewardNumber];
            var rewardHighlighter = rewardIconObject.GetComponent<ScratchRewardHighlighter>();
            // The reward index doubles as the symbol number that the highlighter compares with the
            // awarded signal.
            if (rewardHighlighter != null)
                rewardHighlighter.SymbolNumber = rewardNumber;
        }
    }
}
