/*
 * Feeds the cue shop list view: on register it drops the national filter, subscribes to the data
 * and cue update signals and then requests the data. The first prepared data goes through the
 * initial path, only after that are later data updates handled, and selected or bought cue changes
 * are passed straight to the view. On remove it unsubscribes and dispatches the signal to clear
 * filters.
 */
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.Modules.Shop.CueShop;
using Assets.Scripts.Billiards.Modules.Shop.Models;
using Assets.Scripts.Billiards.Modules.Shop.SortNFiltr;
using Assets.Scripts.Billiards.Modules.Shop.ValueObjects;
using System.Collections.Generic;

namespace Assets.Scripts.Billiards.Modules.Shop.BaseShop
{
    public class CueShopItemsListMediator : ItemsListMediator<ShopCueItemVO>
    {
        [Inject]
        public CueShopList view { get; set; }

        [Inject]
        public CueShopViewDataRequestedSignal DataRequestedSignal { get; set; }

        [Inject]
        public CueShopViewDataPreparedSignal DataPreparedSignal { get; set; }

        [Inject]
        public FiltersClearSignal filtersClear { get; set; }

        [Inject]
        public PlayerInfoUpdatedSignal GamestateUpdated { get; set; }

        [Inject]
        public SelectedCueUpdatedSignal SelectedCueUpdated { get; set; }

        [Inject]
        public BoughtCueUpdatedSignal BoughtCueUpdated { get; set; }

        [Inject]
        public FiltersModel filtersModel { get; set; }

        protected override ItemsList<ShopCueItemVO> GetView()
        {
            return view;
        }

        public override void OnRegister()
        {
            filtersModel.Remove(FilterType.NATIONAL);
            // AddOnce catches only the first prepared data, and the request is dispatched last so
            // even an immediate reply finds this listener.
            DataPreparedSignal.AddOnce(OnInitialDataPrepared);
            SelectedCueUpdated.AddListener(OnSelectedCueUpdated);
            BoughtCueUpdated.AddListener(OnBoughtCueUpdated);
            DataRequestedSignal.Dispatch();
        }

        public override void OnRemove()
        {
            DataPreparedSignal.RemoveListener(OnDataUpdate);
            SelectedCueUpdated.RemoveListener(OnSelectedCueUpdated);
            BoughtCueUpdated.RemoveListener(OnBoughtCueUpdated);
            filtersClear.Dispatch();
        }

        protected override void OnInitialDataPrepared(List<ShopCueItemVO> items)
        {
            base.OnInitialDataPrepared(items);
            // Subscribing OnDataUpdate only here sends every later prepared data to the update
            // path, never the initial one again.
            DataPreparedSignal.AddListener(OnDataUpdate);
        }

        private void OnSelectedCueUpdated(ActiveCuesVO cues)
        {
            view.SelectCue(cues);
        }

        private void OnBoughtCueUpdated(ActiveCuesVO cues)
        {
            view.CueBought(cues);
        }

    }
}
