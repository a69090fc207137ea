/*
 * Drives the suitcase that the player taps to claim the daily bonus. OnClick dispatches
 * SuitcaseClickedSignal, whose one-shot listener disables the button, then listens once for
 * ProgressiveBonusCollectedSignal and requests the collection. The returned rewards are logged to
 * analytics, queued and shown one at a time, with each stashed reward object calling back
 * ManageNextReward to dequeue the next. Once the queue is empty, a 4-second delayed call closes
 * the windows and marks the animation DONE; OnDestroy kills the fades and that pending call.
 */
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.injector.api;
using DG.Tweening;
using Assets.Scripts.Billiards.Modules.DailyBonus.Models;
using System.Collections.Generic;
using Assets.Scripts.Billiards.App.Analytics.Event;
using Assets.Scripts.Billiards.App.Analytics.Service;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.App.DefsApi.Events;

namespace Assets.Scripts.Billiards.Modules.DailyBonus {
	public class SuitcaseController : StrangeBehaviour {

		[SerializeField]
		private Image opened;

		[SerializeField]
		private GameObject particleEffect;

		[SerializeField]
		private GameObject ScratchcardsReward;

		[SerializeField]
		private GameObject GalsaroReward;

		[SerializeField]
		private RectTransform StashPoint;

		private Image image;
		/// <summary>
		/// Rewards not yet shown; ManageNextReward takes one per step.
		/// </summary>
		private Queue<IDailyBonusReward> rewardsToShow = new Queue<IDailyBonusReward>();
		/// <summary>
		/// Kept so OnDestroy can kill the delayed close if this object is destroyed first.
		/// </summary>
		private Tween scheduleCloseWindowTween = null;

	    [Inject]
	    public SuitcaseClickedSignal SuitcaseClickedSignal {get;set;}

	    [Inject]
	    public DailyBonusModel DailyBonusModel { get; set; }

	    [Inject]
	    public DailyBonusAnimationModel DailyBonusAnimationModel { get; set; }

	    [Inject]
	    public IInjector Injector { get; set; }

	    [Inject]
	    public CollectProgressiveBonusSignal CollectProgressiveBonusSignal { get; set; }

	    [Inject]
	    public ProgressiveBonusCollectedSignal ProgressiveBonusCollectedSignal { get; set; }

	    [Inject]
		public AnalyticsEvents AnalyticsEvents { get; set; }

		[Inject]
		public AnalyticsService AnalyticsService { get; set; }

	    [Inject]
	    public CloseTopWindowSignal CloseTopWindowSignal { get; set; }

	    [Inject]
	    public LoadDailyBonusSignal LoadDailyBonusSignal { get; set; }

		protected override void Start() {
			this.image = GetComponent<Image>();
			// AddOnce means only the first click signal disables the button.
			this.SuitcaseClickedSignal.AddOnce (OnClickedSignal);
		}

		public void OnClick() {
			this.SuitcaseClickedSignal.Dispatch ();
			// The listener is added before the collect request is dispatched, so a synchronous
			// answer still reaches OnProgressiveBonusCollected.
			ProgressiveBonusCollectedSignal.AddOnce (OnProgressiveBonusCollected);
			CollectProgressiveBonusSignal.Dispatch ();
		}

		private void OnProgressiveBonusCollected(List<IDailyBonusReward> rewards) {
			//send log analytics event
			JSON jsonEvent = AnalyticsEvents.PrepareDailyBonusCollectedEvent(DailyBonusModel.ActiveWeek, DailyBonusModel.ActiveDay, rewards);
			AnalyticsService.SendEvent(jsonEvent);

			foreach (IDailyBonusReward reward in rewards) {
				rewardsToShow.Enqueue (reward);
			}
			AnimateClaiming ();
		}

		private void AnimateClaiming() {
			// Setting PLAYING_COLLECT here is what lets SuitcaseClickController close early on
			// click.
			DailyBonusAnimationModel.AnimationState = DailyBonusAnimationState.PLAYING_COLLECT;
			ManageNextReward ();
			AnimateOpen ();
		}

		private void ScheduleClosingWindow() {
			this.scheduleCloseWindowTween = DOVirtual.DelayedCall (4f, CloseWindow);
		}

		private void AnimateOpen() {
			this.image.DOFade (0, 0.5f);
			this.opened.DOFade (1, 0.5f);
		}

		private void ManageNextReward() {
			// Dequeue throws InvalidOperationException on an empty queue, so at least one reward
			// must be queued; the null check only skips null entries.
			IDailyBonusReward reward = rewardsToShow.Dequeue();
    		if (reward != null) {
				ShowNextReward (reward);
			}
			// Closing is scheduled as soon as the last reward leaves the queue, so the 4-second
			// timer runs while that reward is still on screen.
			if (rewardsToShow.Count == 0) {
				ScheduleClosingWindow ();
			}
		}

		private void ShowNextReward(IDailyBonusReward reward) {
			GameObject effect = Instantiate (particleEffect);
			effect.transform.SetParent (this.transform, false);

			GameObject gameObject = GetRewardItem (reward.Item);
			gameObject.transform.SetParent (this.transform.parent, false);
			gameObject.transform.position = this.transform.position;

			SuitcaseRewardController controller = gameObject.GetComponent<SuitcaseRewardController> ();
			controller.StashPoint = this.StashPoint;
			// Each stashed reward triggers the next dequeue, which chains the rewards one after
			// another.
			controller.OnStashed += this.ManageNextReward;
			// Coin quantities are converted through GalsaroHelpers.RealGalsaroValue before
			// display, while other items show the raw quantity.
			controller.Quantity = reward.Item == DailyBonusRewardItemType.COINS ? (int)GalsaroHelpers.RealGalsaroValue(reward.Quantity) : reward.Quantity;
			// The count is taken after this reward was dequeued, so only rewards with more still
			// waiting fly to the stash; the last one stays put and never raises OnStashed.
			controller.ShouldBeStashed = rewardsToShow.Count > 0;
		}

		private void OnClickedSignal() {
			GetComponent<Button> ().enabled = false;
		}

		private GameObject GetRewardItem(DailyBonusRewardItemType itemType) {
			return GameObjectHelper.InstantiateWithSubPrefabs(GetRewardPrefab (itemType), Injector);
		}

		private GameObject GetRewardPrefab(DailyBonusRewardItemType itemType) {
			switch (itemType) {
				case DailyBonusRewardItemType.COINS:
					return GalsaroReward;
				case DailyBonusRewardItemType.SCRATCHES:
					return ScratchcardsReward;
				default:
					return null;
			}
		}

		private void CloseWindow() {
			LoadDailyBonusSignal.Dispatch ();
			CloseTopWindowSignal.Dispatch ();
			// Two close dispatches, then DONE, which is the same sequence SuitcaseClickController
			// runs on a click.
			CloseTopWindowSignal.Dispatch ();
			DailyBonusAnimationModel.AnimationState = DailyBonusAnimationState.DONE;
		}

		protected override void OnDestroy () {
	        base.OnDestroy();
	        // Kills the fade tweens that AnimateOpen started on these two images.
	        DOTween.Kill(this.image);
	        DOTween.Kill(this.opened);
			if (this.scheduleCloseWindowTween != null) {
				this.scheduleCloseWindowTween.Kill ();
				this.scheduleCloseWindowTween = null;
			}
	    }
	}
}
