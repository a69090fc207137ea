/*
 * Animates a UI rosette image. After Delay seconds it scales up, then rotates endlessly in
 * 180-degree increments, and when HideInAppStates is set it scales down on entering any of
 * HiddenStates. Its public fields are set from outside, for example by RosetteInitializer, and
 * read in Start.
 */
using System.Collections.Generic;
using Assets.Scripts.Billiards.App.Models;
using static Assets.Scripts.Billiards.App.Models.AnimationModel;
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Rosette
{
	public class RosetteController : StrangeBehaviour
	{
		[Inject] public AppStateModel AppStateModel { get; set; }
		
		public bool CounterClockWise;
		public Color Color;
		public float Delay;

		public bool HideInAppStates;
		public List<AppStates> HiddenStates;

		protected override void Start()
		{
			base.Start();
			
			if (HideInAppStates)
			{
				AppStateModel.FSM.StateChanged += OnAppStateChanged;
			}
			
			GetComponent<Image>().color = Color;
			DOVirtual.DelayedCall(Delay, StartAnimation);
		}

		private void OnAppStateChanged(object sender, FSMStateChangedArgs<AppStates, AppTransitions> e)
		{
			CheckState();
		}

		private void CheckState()
		{
			if (AppInDesiredState())
			{
				PlayHide();
			}
		}

		private bool AppInDesiredState()
		{
			return HiddenStates.Contains(AppStateModel.FSM.CurrentState);
		}


		private void StartAnimation()
		{
			// The delayed call can fire after the object is destroyed; Unity's overloaded bool
			// check then skips the animation.
			if (this)
			{
				transform.DOScale(1, AnimationSpeed.Scale).SetTarget(this).OnComplete(PlayRotate);
			}
		}

		private void PlayRotate()
		{
			if (this)
			{
				// CounterClockWise gives +180 degrees on z; otherwise the angle is -180.
				// Incremental loops add the angle again on each cycle.
				float angle = ClockWiseCoefficient * 180f;
				transform.DORotate(new Vector3(0, 0, angle), AnimationSpeed.RotateSlow).SetEase(Ease.Linear)
					.SetLoops(-1, LoopType.Incremental).SetTarget(this);
			}
		}

		private void PlayHide()
		{
			transform.DOScale(0, AnimationSpeed.Scale).SetTarget(this);
		}

		protected override void OnDestroy()
		{
			if (AppStateModel != null)
			{
				AppStateModel.FSM.StateChanged -= OnAppStateChanged;
			}
			// Every tween here is tagged with SetTarget(this), so this call stops them all; the
			// delayed call has no such tag, which is why the checks above exist.
			DOTween.Kill(this);
			base.OnDestroy();
		}
		
		private int ClockWiseCoefficient
		{
			get { return CounterClockWise ? 1 : -1; }
		}
	}
}
