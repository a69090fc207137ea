/*
 * Lets a click on the suitcase end the collect animation early. Only while the state is
 * PLAYING_COLLECT does it reload daily-bonus data, dispatch the close-top-window signal twice and
 * mark the animation DONE. Setting DONE keeps later clicks from repeating this, and the steps
 * match SuitcaseController.CloseWindow, so either path ends in the same state.
 */
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.EventSystems;
using strange.extensions.signal.impl;
using Assets.Scripts.Billiards.App.Analytics.Event;
using Assets.Scripts.Billiards.Modules.DailyBonus.Models;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Billiards.App.Signals;

namespace Assets.Scripts.Billiards.Modules.DailyBonus {
	public class SuitcaseClickController : StrangeBehaviour, IPointerClickHandler {

	    [Inject]
	    public DailyBonusAnimationModel DailyBonusAnimationModel { get; set; }

	    [Inject]
	    public CloseTopWindowSignal CloseTopWindowSignal { get; set; }

	    [Inject]
	    public LoadDailyBonusSignal LoadDailyBonusSignal { get; set; }

		public void OnPointerClick(PointerEventData eventData) {
			if (DailyBonusAnimationModel.AnimationState == DailyBonusAnimationState.PLAYING_COLLECT) {
				LoadDailyBonusSignal.Dispatch ();
				CloseTopWindowSignal.Dispatch ();
				CloseTopWindowSignal.Dispatch ();
	            DailyBonusAnimationModel.AnimationState = DailyBonusAnimationState.DONE;
			}
	    }
	}
}
