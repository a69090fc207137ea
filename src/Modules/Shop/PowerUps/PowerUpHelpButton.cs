/*
 * Button that opens the power-up help view by dispatching ShopType.POWER_UP_HELP. It listens to
 * the shop-content switching and switched signals, disabling itself while a switch runs and
 * re-enabling itself afterwards. On destroy it removes both listeners and its click handler.
 */
using Assets.Scripts.Common.Helpers;
using UnityEngine.UI;
using Assets.Scripts.Billiards.Modules.BaseUI;

namespace Assets.Scripts.Billiards.Modules.Shop.PowerUps
{
    public class PowerUpHelpButton : StrangeBehaviour
    {
        [Inject]
        public ShopSelectedSignal ShopSelectedSignal { get; set; }

        [Inject]
        public ShopContentSwitchingSignal ShopContentSwitchingSignal { get; set; }

        [Inject]
        public ShopContentSwitchedSignal ShopContentSwitchedSignal { get; set; }

        /// <summary>
        /// The signals exist only after injection, so the subscription happens here rather than in
        /// Awake.
        /// </summary>
        [PostConstruct]
        public void Init()
        {
            ShopContentSwitchingSignal.AddListener(OnShopSwitching);
            ShopContentSwitchedSignal.AddListener(OnShopSwitched);
        }

        protected override void OnDestroy()
        {
            ShopContentSwitchingSignal.RemoveListener(OnShopSwitching);
            ShopContentSwitchedSignal.RemoveListener(OnShopSwitched);
            GetComponent<Button>().onClick.RemoveListener(OnClick);
        }

        /// <summary>
        /// The click hookup needs no injected member, so it can run in Awake.
        /// </summary>
        protected override void Awake()
        {
            GetComponent<Button>().onClick.AddListener(OnClick);
        }

        public void OnClick()
        {
            ShopSelectedSignal.Dispatch(ShopType.POWER_UP_HELP);
        }

        private void OnShopSwitching()
        {
            GetComponent<Button>().interactable = false;
        }

        private void OnShopSwitched()
        {
            GetComponent<Button>().interactable = true;
        }
    }
}
