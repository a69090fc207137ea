/*
 * Keeps a running total of what scratch cards have awarded and shows it on a counter. Each
 * ScratchcardAwardedSignal adds ten times the awarded quantity to the total, and the new total is
 * pushed to the CounterValueChanger on the assigned text object.
 */
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Billiards.App.Components;
using Assets.Scripts.Billiards.App.Models;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Scratch
{
	public class GalsaroWonCounterController : StrangeBehaviour
	{
		[SerializeField]
		GameObject GalsaroWonCounterText;

		[Inject]
		public ScratchcardAwardedSignal ScratchcardAwardedSignal { get; set; }

		[Inject]
		public ConfigModel ConfigModel { get; set; }

		private CounterValueChanger valueChanger;

		private long galsaroWon;

		protected override void Start ()
		{
			base.Start();
			ScratchcardAwardedSignal.AddListener( OnScratchcardAwarded );
			valueChanger = GalsaroWonCounterText.GetComponent<CounterValueChanger>();
			// The total restarts at zero on each Start, so it only counts awards received since
			// this component started.
			galsaroWon = 0;
		}

		protected override void OnDestroy()
		{
			ScratchcardAwardedSignal.RemoveListener( OnScratchcardAwarded );
			base.OnDestroy();
		}

		private void OnScratchcardAwarded( ScratchcardAwardedSignalVO signalVO )
		{
			// For example, a quantity of 3 adds 30. Multiplying by 10L makes the product a long.
			galsaroWon += signalVO.quantity * 10L;
			valueChanger.SetValue( galsaroWon );
		}
	}
}
