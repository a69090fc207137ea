/*
 * Writes a player's end-of-game numbers (pocketed balls, longest run and fouls) into three Text
 * fields set in the inspector, each formatted with plain ToString.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.App.Components {
	public class ResultsPlayerStatisticController : MonoBehaviour {
		[SerializeField]
		Text PocketedBalls;
		[SerializeField]
		Text LongestRun;
		[SerializeField]
		Text Fouls;

		public void SetNumberPocketedBalls(int value) {
			PocketedBalls.text = value.ToString ();
		}

		public void SetNumberLongestRun(int value) {
			LongestRun.text = value.ToString ();
		}

		public void SetNumberFouls(int value) {
			Fouls.text = value.ToString ();
		}
	}
}
