/*
 * Base for shop bar counters. After injection it caches the CounterValueChanger on the same
 * GameObject, and subclasses push numbers through SetValueText, which chooses the changer's
 * immediate or normal setter.
 */
using Assets.Scripts.Billiards.App.Components;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Common.Helpers;
using strange.extensions.mediation.impl;

namespace Assets.Scripts.Billiards.Modules.Shop.TopBar.Counters
{
	public abstract class ShopBarItemsCounter : StrangeBehaviour
	{
		protected CounterValueChanger valueChanger;

		[Inject]
		public PlayerGamestateModel PlayerGamestateModel { get; set; }

		[PostConstruct]
		public virtual void Init()
		{
			// Subclasses that override Init must call this before SetValueText, or valueChanger
			// stays null.
			valueChanger = GetComponent<CounterValueChanger>();
		}

		protected void SetValueText(long value, bool immediatelly = false)
		{
			if (immediatelly)
			{
				valueChanger.SetValueImmediatelly(value);
			}
			else
			{
				valueChanger.SetValue(value);
			}
		}
	}
}
