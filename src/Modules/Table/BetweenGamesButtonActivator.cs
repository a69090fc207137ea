/*
 * Fades an image out over half a second while the table is between games and fades it back in
 * otherwise. It reacts to IsBetweenGames changes from Start until OnDestroy.
 */
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Table
{
	public class BetweenGamesButtonActivator: StrangeBehaviour
	{
		[Inject]
		public TableModel TableModel { get; set; }

		[SerializeField]
		private Image toDisable;

		protected override void Start() {
			base.Start();
			TableModel.IsBetweenGames.ValueChanged += onValueChanged;
			// Applies the state that was already set before the subscription existed.
			onValueChanged();
		}

		protected override void OnDestroy ()
		{
			base.OnDestroy ();
			TableModel.IsBetweenGames.ValueChanged -= onValueChanged;
		}

		void onValueChanged () {
			if (TableModel.IsBetweenGames) {
				hideButton();
			} else {
				showButton();
			}
		}

		void hideButton() {
			// Only alpha changes, to 0 here and to 1 in showButton. Other color channels keep
			// their values.
			DOTween.ToAlpha(() => toDisable.color, x => toDisable.color = x, 0, 0.5f);
		}

		void showButton() {
			DOTween.ToAlpha(() => toDisable.color, x => toDisable.color = x, 1, 0.5f);
		}
	}
}
