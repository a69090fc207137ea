/*
 * Feeds one stat indicator from a cue item. Start styles the child indicator with its color, icon
 * and fill sprite, and UpdateStatus shows the power, aim or spin bonus chosen by the configured
 * stat type.
 */
using Assets.Scripts.Billiards.App.Models.CueItemCard;
using Assets.Scripts.Billiards.Modules.Shop.Models;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Shop.CueShop {
	public class StatsIndicatorData : MonoBehaviour, ICueCardStatusBox  {

		public enum StatsTypes {
			POWER,
			AIM,
			SPIN
		}

		[SerializeField] private Sprite filler;
		[SerializeField] private Color textColor;
		[SerializeField] private Sprite statsIcon;
		[SerializeField] private StatsTypes statsType;

		private StatsIndicatorController StatsIndicator;

		public void Start() {
			StatsIndicator = GetComponentInChildren<StatsIndicatorController>();
			StatsIndicator.SetTextColor(textColor);
			StatsIndicator.SetIcon(statsIcon);
			StatsIndicator.SetImage(filler);			
		}

		public void UpdateStatus(ShopCueItemVO cueItemVO) {

			// A card can push a status before this component's Start has run, so setup happens
			// here on demand.
			if(StatsIndicator == null) {
				Start();
			}
			
			switch(statsType) {
				case StatsTypes.POWER:
					StatsIndicator.SetValue(cueItemVO.PowerBonus);
				break;
				case StatsTypes.AIM:
					StatsIndicator.SetValue(cueItemVO.RulerBonus);
				break;
				case StatsTypes.SPIN:
					StatsIndicator.SetValue(cueItemVO.SpinBonus);
				break;
				// A type outside the three handled cases shows zero.
				default:
					StatsIndicator.SetValue(0);
				break;
			}
		}
	}
}
