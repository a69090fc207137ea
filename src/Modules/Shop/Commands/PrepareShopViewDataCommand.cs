/*
 * Template for commands that build a typed shop item list and announce it. Subclasses supply both
 * the list and the signal. Execute joins them in a single step.
 */
using System.Collections.Generic;

using Assets.Scripts.Billiards.Modules.Shop.Models;

using strange.extensions.command.impl;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Billiards.Modules.Shop.Commands
{
    public abstract class PrepareShopViewDataCommand<T> : Command
        where T : ShopItemBaseVO
    {
        #region Abstract

        protected abstract Signal<List<T>> DataPreparedSignal { get; }

        protected abstract List<T> GetShopData();
        #endregion

        #region Command

        public override void Execute()
        {
            // GetShopData runs first and its list is dispatched as it is. Listeners run within
            // this call, so the command finishes after they do.
            DataPreparedSignal.Dispatch(GetShopData());
        }
        #endregion
    }
}
