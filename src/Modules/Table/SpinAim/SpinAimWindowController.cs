/*
 * Shows a modal window with a fade-in, a shrink from 1.3 scale and a dimming background, and flags
 * an overlay as open while the window exists. The close button reverses these animations and
 * destroys the configured object after the same 0.3 seconds. OnDestroy then clears the overlay
 * flag and removes the listener.
 */
using UnityEngine;
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Billiards.Modules.Table.Model;
using UnityEngine.UI;
using DG.Tweening;

namespace Assets.Scripts.Billiards.Modules.Table.SpinAim
{
	public class SpinAimWindowController : StrangeBehaviour
	{
		[SerializeField] private Button closeButton;
		[SerializeField] private GameObject toDestroy;
		[SerializeField] private GameObject window;
		[SerializeField] private GameObject modal;

		[Inject]
		public InputEnabledModel InputEnabledModel{ get; set; }

		protected override void Start()
		{
			base.Start();
			closeButton.onClick.AddListener(onCloseButtonPressed);
			ShowWindow();
			InputEnabledModel.OverlayWindowOpened.Value = true;
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();
			closeButton.onClick.RemoveListener(onCloseButtonPressed);
			InputEnabledModel.OverlayWindowOpened.Value = false;
		}

		private void ShowWindow()
		{
			float appearTime = 0.3f;

			CanvasGroup groupCanvas = window.GetComponent<CanvasGroup>();
			// Alpha and scale are reset before tweening, so the window always appears from
			// invisible and enlarged.
			groupCanvas.alpha = 0;
			DOTween.To(()=> groupCanvas.alpha, x=> groupCanvas.alpha = x, 1, appearTime);

			window.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
			window.transform.DOScale(1f, appearTime);

			Image modalBG = modal.GetComponentInChildren<Image>();
			modalBG.color = new Color(0, 0, 0, 0);
			DOTween.ToAlpha(()=> modalBG.color, x=> modalBG.color = x, 0.5f, appearTime);
		}

		private void onCloseButtonPressed()
		{
			float disappearTime = 0.3f;

			CanvasGroup groupCanvas = window.GetComponent<CanvasGroup>();
			DOTween.To(()=> groupCanvas.alpha, x=> groupCanvas.alpha = x, 0, disappearTime);

			Image modalBG = modal.GetComponentInChildren<Image>();
			DOTween.ToAlpha(()=> modalBG.color, x=> modalBG.color = x, 0, disappearTime);
				
			window.transform.DOScale(1.3f, disappearTime);

			// The delay matches the tweens, so the fade ends before destruction; if toDestroy
			// holds this component, OnDestroy runs at that point.
			Destroy(toDestroy, disappearTime);
		}
	}
}
