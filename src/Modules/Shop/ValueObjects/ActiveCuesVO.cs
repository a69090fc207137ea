/*
 * Carries two shop cue items, an old and a current active cue, as one value.
 */
using Assets.Scripts.Billiards.Modules.Shop.Models;

namespace Assets.Scripts.Billiards.Modules.Shop.ValueObjects
{
	public class ActiveCuesVO
	{
		public ShopCueItemVO oldActiveCue;
		public ShopCueItemVO currentActiveCue;
	}
}
