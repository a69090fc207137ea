/*
 * Wires a serialized button to dispatch ShowGlobalRankingsSignal, subscribing in Start and
 * unsubscribing in OnDestroy.
 */
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Lobby
{
	public class GlobalRankingsButton : StrangeBehaviour
	{
		/// <summary>
		/// Must be assigned in the inspector; it is used without a null check.
		/// </summary>
		[SerializeField] Button button;

		[Inject] public ShowGlobalRankingsSignal ShowGlobalRankingsSignal { get; set; }

		protected override void Start()
		{
			base.Start();
			button.onClick.AddListener(OnButtonPressed);
		}

		protected override void OnDestroy()
		{
			button.onClick.RemoveListener(OnButtonPressed);
			base.OnDestroy();
		}

		private void OnButtonPressed()
		{
			ShowGlobalRankingsSignal.Dispatch();
		}
	}
}
