/*
 * Shared state of the current scratch card: the reward list, the current reward index, the saved
 * symbol grid, and the charge and award flags. HasScratch needs a current reward, and CanScratch
 * also needs at least one card in the inventory. Reset returns everything to the no-card state.
 * BegunScratching dispatches its signal on the first switch to true.
 */
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Common.Helpers;
using System.Collections.Generic;

namespace Assets.Scripts.Billiards.Modules.Scratch
{
	public class ScratchModel
	{
		public List<ScratchReward> Rewards { get; private set; }
		public bool ScratchCharged = false;
		public bool ChargeScratchRequested = false;
		public bool ScratchAwarded = false;
		public bool AwardScratchRequested = false;

		[Inject]
		public BegunScratchingScratchcardSignal BegunScrachingSignal { get; set; }
		[Inject]
		public PlayerGamestateModel PlayerGamestateModel { get; set; }

		public NotifiableValue<int?> CurrentReward { get; private set; }
		public int Version { get; set; }
		/// <summary>
		/// The symbol grid of the current card, one reward index per field; null means it has not
		/// been generated yet.
		/// </summary>
		public List<int> SavedScratch = null;

		private bool begunScratching = false;
		public bool BegunScratching
		{
			get
			{
				return begunScratching;
			}
			set
			{
				// Only a change from false to true dispatches; setting true again or setting false
				// does not.
				if ( !begunScratching && value )
				{
					BegunScrachingSignal.Dispatch();
				}
				begunScratching = value;
			}
		}

		public bool HasScratch { get { return CurrentReward.Value.HasValue; } }
		public bool CanScratch { get { return HasScratch && PlayerGamestateModel.PlayerInventoryModel.ScratchCards.Value > 0; } }
		
		public ScratchModel()
		{
			Rewards = new List<ScratchReward>();
			CurrentReward = new NotifiableValue<int?>( null );
		}

		public void Reset()
		{
			CurrentReward.Value = null;
			ScratchCharged = false;
			// BegunScratching is reset through its property, and setting false never dispatches.
			BegunScratching = false;
			ScratchAwarded = false;
			ChargeScratchRequested = false;
			AwardScratchRequested = false;
			SavedScratch = null;
		}
	}
}
