/*
 * Generic mediator that forwards initial and updated item lists to a view supplied by the subclass
 * through GetView. OnRegister and OnRemove are empty, so subclasses override them to attach
 * signals.
 */
using System.Collections.Generic;
using Assets.Scripts.Billiards.Modules.Shop.Models;

namespace Assets.Scripts.Billiards.Modules.Shop.BaseShop
{
	public abstract class ItemsListMediator<T> : strange.extensions.mediation.impl.Mediator where T : ShopItemBaseVO
	{
		ItemsList<T> view;
		protected abstract ItemsList<T> GetView();

		public override void OnRegister()
		{}

		public override void OnRemove()
		{}

		protected virtual void OnInitialDataPrepared(List<T> items)
		{
			GetView().OnInitialDataPrepared(items);
		}

		protected virtual void OnDataUpdate(List<T> items)
		{
			GetView().OnDataUpdate(items);
		}
	}
}
