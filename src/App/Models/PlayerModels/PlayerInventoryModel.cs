/*
 * Holds the player's currency, scratch card and power-up counts as observable values and forwards
 * each change to its own injected signal. The link to the signals exists only after injection has
 * run Init.
 */
using System.Collections.Generic;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.Billiards.App.Models.PlayerModels
{
    public class PlayerInventoryModel
    {
        public PlayerInventoryModel()
        {
            // Counters start at 0; ActiveCue, ActiveTableItems, Cues and TableItems stay null
            // until assigned.
            Galsaro = new NotifiableValue<long>(0);
            Gold = new NotifiableValue<long>(0);
            ScratchCards = new NotifiableValue<long>(0);
            PowerUps = new NotifiableValue<long>(0);
        }
        
        #region Signals

        [Inject]
        public GalsaroCountChangedSignal GalsaroCountChanged { get; set; }

        [Inject]
        public GoldCountChangedSignal GoldCountChanged { get; set; }

        [Inject]
        public ScratchCardsCountChangedSignal ScratchCardsCountChanged { get; set; }

        [Inject]
        public PowerUpsCountChangedSignal PowerUpsCountChanged { get; set; }

        #endregion

        public string ActiveCue { get; set; }
        public NotifiableValue<long> Galsaro { get; set; }
        /// <summary>
        /// Computed on each read from the raw Galsaro value through GalsaroHelpers.
        /// </summary>
        public long RealGalsaroValue { get { return GalsaroHelpers.RealGalsaroValue(Galsaro.Value); } }
        public NotifiableValue<long> Gold { get; set; }
        public NotifiableValue<long> ScratchCards { get; set; }
        public NotifiableValue<long> PowerUps { get; set; }
        public ActiveTableItems ActiveTableItems { get; set; }
        public List<string> Cues { get; set; }
        public List<string> TableItems { get; set; }


        /// <summary>
        /// Must run after the signals are injected; a change made before Init reaches no signal,
        /// and running Init twice would dispatch each change twice.
        /// </summary>
        [PostConstruct]
        public void Init()
        {
            Galsaro.ValueChanged += OnGalsaroChanged;
            Gold.ValueChanged += OnGoldChanged;
            ScratchCards.ValueChanged += OnScratchCardsChanged;
            PowerUps.ValueChanged += OnPowerUpsChanged;
        }

        #region Signal dispatchers
        
        /// <summary>
        /// Each handler dispatches the counter's current value; for example, setting Gold.Value to
        /// 50 leads to 50 being dispatched on GoldCountChanged.
        /// </summary>
        private void OnGalsaroChanged()
        {
            GalsaroCountChanged.Dispatch(Galsaro.Value);
        }

        private void OnGoldChanged()
        {
            GoldCountChanged.Dispatch(Gold.Value);
        }

        private void OnScratchCardsChanged()
        {
            ScratchCardsCountChanged.Dispatch(ScratchCards.Value);
        }

        private void OnPowerUpsChanged()
        {
            PowerUpsCountChanged.Dispatch(PowerUps.Value);
        }
        
        #endregion
    }
}
