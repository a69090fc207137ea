/*
 * Builds and shows the symbol grid of a scratch card, where each child of this object is one
 * field. On Start it collects the fields' ScratchMaskController components and picks the grid cell
 * size from the screen width class. It then rebuilds the layout whenever the card count or the
 * current reward changes. A grid is generated once per card into ScratchModel.SavedScratch and
 * then loaded into the fields' sprites, so later rebuilds show the same symbols. When every field
 * reports scratched, ScratchedSignal is dispatched.
 */
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Billiards.App.WindowManager.Controllers;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Scratch
{
	public class Scratch : StrangeBehaviour, IWindowActivate, IForceInject
	{
		[SerializeField]
		private GameObject scratchFieldPrefab;

		public List<Sprite> RewardIcons { get; set; }

		[Inject]
		public ScratchModel ScratchModel { get; set; }
		[Inject]
		public ScratchcardScratchedSignal ScratchedSignal { get; set; }
		[Inject]
		public ScratchcardShownSignal ScratchcardShownSignal { get; set; }
		[Inject]
		public PoolGlobal GlobalPool { get; set; }
		[Inject]
		public ScreenDataModel ScreenDataModel { get; set; }
		[Inject]
		public PlayerGamestateModel PlayerGamestateModel { get; set; }

		/// <summary>
		/// Counts, per reward index, how many times that index has been placed as a losing symbol
		/// in the grid being generated.
		/// </summary>
		private Dictionary<int, int> nonWinningSymbolCount = null;
		/// <summary>
		/// The number of fields currently scratched, kept in step through the fields' IsScratched
		/// notifications.
		/// </summary>
		private int scratchedFieldsCount;
		/// <summary>
		/// Entry i belongs to child i of this transform.
		/// </summary>
		private List<ScratchMaskController> scratchFields = new List<ScratchMaskController>();

		/// <summary>
		/// A card wins with this many copies of the reward symbol. Losing symbols are capped at one
		/// fewer, so they never reach that count.
		/// </summary>
		[SerializeField]
		private int symbolsRequiredToWin = 3;
		[SerializeField]
		private int cellSizeNarrow = 300;
		[SerializeField]
		private int cellSizeWide = 350;

		protected override void Start()
		{
			base.Start();
			InitScratchFieldList();
			SetupCellSize();
			PlayerGamestateModel.PlayerInventoryModel.ScratchCards.ValueChanged += CheckScratchUpdate;
			ScratchModel.CurrentReward.ValueChanged += CheckScratchUpdate;
			// The grid is only built when a reward is already set; otherwise CheckScratchUpdate
			// builds it once a change arrives.
			if( ScratchModel.HasScratch )
			{
				SetupScratch();
			}
		}

		/// <summary>
		/// Called when the window is activated, to announce that the card is on screen.
		/// </summary>
		public void Activate()
		{
			ScratchcardShownSignal.Dispatch();
		}

		private void InitScratchFieldList()
		{
			for( int i = 0; i < transform.childCount; i++ )
			{
				scratchFields.Add( transform.GetChild( i ).GetComponentInChildren<ScratchMaskController>() );
			}
			// Listeners are attached after the list is filled, so every collected field gets one.
			SetupScratchStatusListeners();
		}

		private void SetupCellSize()
		{
			int cellSize = ScreenDataModel.ScreenWidthClassification == ScreenWidthClassification.NARROW ? cellSizeNarrow : cellSizeWide;
			GridLayoutGroup layoutGroup = GetComponent<GridLayoutGroup>();
			layoutGroup.cellSize = new Vector2( cellSize, cellSize );
		}

		private void CheckScratchUpdate()
		{
			// Runs on both card count and reward changes: with no reward all fields are cleared,
			// and with a reward they are filled.
			if( ScratchModel.HasScratch )
			{
				SetupScratch();
			}
			else
			{
				ResetScratch();
			}
		}

		private void ResetScratch()
		{
			foreach( ScratchMaskController field in scratchFields )
			{
				field.Reset();
			}
		}

		private void SetupScratch()
		{
			// A saved grid is reused, so a change in card count does not reshuffle symbols already
			// on screen.
			if( ScratchModel.SavedScratch == null )
			{
				ScratchModel.SavedScratch = GetRandomScratch();
			}
			LoadScratch();
		}

		private List<int> GetRandomScratch()
		{
			// The counters are reset before each new grid, so caps from a previous card do not
			// carry over.
			SetupNonWinningSymbolCounters();
			var scratch = new List<int>();
			// Every field is first filled with a losing symbol, then chosen positions are
			// overwritten with the reward. This leaves exactly symbolsRequiredToWin fields holding
			// it. Example: 9 fields with 3 required gives 9 losing symbols, then 3 distinct
			// positions set to the reward.
			SetNonWinningSymbols( scratch );
			SetWinningSymbols( scratch );
			return scratch;
		}


		private void SetNonWinningSymbols( List<int> scratch )
		{
			for( int i = 0; i < transform.childCount; i++ )
			{
				scratch.Add( GetRandomNonWinningSymbol() );
			}
		}

		private void SetWinningSymbols( List<int> scratch )
		{
			List<int> positions = GetRandomWinningSymbolPositions();
			foreach( var position in positions )
			{
				// Reads the reward index out of the nullable value. This path is only reached
				// through SetupScratch when HasScratch is true.
				scratch[position] = ScratchModel.CurrentReward.Value.Value;
			}
		}

		private void SetupScratchStatusListeners()
		{
			foreach( var field in scratchFields )
			{
				field.IsScratched.ParametrizedValueChanged += OnFieldScratchStatusChanged;
			}
		}

		private void SetupNonWinningSymbolCounters()
		{
			nonWinningSymbolCount = new Dictionary<int, int>();
			for( int i = 0; i < ScratchModel.Rewards.Count; i++ )
			{
				// Creates one counter per reward index, from 0 to Rewards.Count - 1.
				nonWinningSymbolCount[i] = 0;
			}
		}

		private void SetField( int fieldNumber, int symbol )
		{
			Transform field = transform.GetChild( fieldNumber );
			// The symbol is used as an index into RewardIcons, so that list needs an entry for
			// every reward index.
			field.GetComponentInChildren<ScratchHiddenImage>().sprite = RewardIcons[symbol];
			field.GetComponentInChildren<ScratchRewardHighlighter>().SymbolNumber = symbol;
		}

		private int GetRandomNonWinningSymbol()
		{
			int randomSymbol;
			// Draws again until the symbol is neither the current reward nor already at its cap.
			do
			{
				randomSymbol = Random.Range( 0, ScratchModel.Rewards.Count );
			}
			while ( ! IsCorrectNonWinningSymbol( randomSymbol ) );
			nonWinningSymbolCount[randomSymbol]++;
			return randomSymbol;
		}

		private bool IsCorrectNonWinningSymbol( int randomSymbol )
		{
			return randomSymbol != ScratchModel.CurrentReward.Value.Value
				&& nonWinningSymbolCount[randomSymbol] < symbolsRequiredToWin - 1;
		}

		private List<int> GetRandomWinningSymbolPositions()
		{
			var positions = new List<int>();
			// Draws distinct field indexes until there are symbolsRequiredToWin of them.
			while( positions.Count < symbolsRequiredToWin )
			{
				AddUniqueRandomPositionTo( positions );
			}
			return positions;
		}

		private void AddUniqueRandomPositionTo( List<int> positions )
		{
			int position;
			do
			{
				// Random.Range with int arguments excludes the upper bound, giving 0 to childCount
				// - 1.
				position = Random.Range( 0, transform.childCount );
			}
			while ( positions.Contains( position ) );
			positions.Add( position );
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();
			ScratchModel.CurrentReward.ValueChanged -= CheckScratchUpdate;
			PlayerGamestateModel.PlayerInventoryModel.ScratchCards.ValueChanged -= CheckScratchUpdate;
			foreach ( var field in scratchFields )
			{
				field.IsScratched.ParametrizedValueChanged -= OnFieldScratchStatusChanged;
			}
		}

		private void OnFieldScratchStatusChanged( NotifiableValue<bool> isScratched )
		{
			// Adds or removes one per notification, then clamps to 0 through the field count, so
			// extra notifications cannot push it out of range.
			scratchedFieldsCount += isScratched ? 1 : -1;
			scratchedFieldsCount = Mathf.Clamp( scratchedFieldsCount, 0, scratchFields.Count );
			// Fires each time the count reaches the number of fields.
			if( scratchedFieldsCount == scratchFields.Count )
			{
				ScratchedSignal.Dispatch();
			}
		}

		private void LoadScratch()
		{
			// SavedScratch needs one entry per child; entry i becomes field i's sprite and symbol
			// number.
			for( int i = 0; i < transform.childCount; i++ )
			{
				SetField( i, ScratchModel.SavedScratch[i] );
			}
		}
	}
}
