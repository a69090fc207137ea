/*
 * Hands the serialized reward sprites to a ScratchRewardList during Awake, so the list has its
 * icons before its own Start builds entries from them.
 */
using Assets.Scripts.Common.Helpers;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Scratch
{
    /// <summary>
    /// Template controller for scratch shop
    /// </summary>
    public class ScratchcardsShopController : StrangeBehaviour
    {
        //Rewards

        [SerializeField]
        private List<Sprite> rewardIcons;

        [SerializeField]
        ScratchRewardList rewardList;

        //Lifecycle
        protected override void Awake()
        {
            base.Awake();
            rewardList.RewardIcons = rewardIcons;
        }
    }
}
