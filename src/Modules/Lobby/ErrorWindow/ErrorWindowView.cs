/*
 * Hosts one message object under MessageBox and fades the window's CanvasGroups in or out with
 * DOTween. Show reparents the new message, destroying any previous one, then fades the groups in
 * one after another. Hide fades all groups to zero at the same time.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.Modules.PauseMenu.Signals;
using Assets.Scripts.Billiards.Modules.Services.SgsSingleton;
using Assets.Scripts.Billiards.Modules.Settings.Model;
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using Gamedesire.SGS.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Lobby.ErrorWindow
{
	class ErrorWindowView : StrangeBehaviour
	{
		[SerializeField] Transform MessageBox;

		GameObject currentWindowView;

		CanvasGroup[] canvasGroups;
		protected override void Awake()
		{
			base.Awake();
			// Collected once in Awake; CanvasGroups added later are never faded.
			canvasGroups = GetComponentsInChildren<CanvasGroup>();
		}

		public void Show(GameObject gameObject)
		{
			AddView(gameObject);
			Sequence sequence = DOTween.Sequence();
			for (int i = 0; i < canvasGroups.Length; i++)
			{
				var canvasGroup = canvasGroups[i];
				// The loop copies each group into a local so every closure has its own group.
				// Appended tweens run in sequence, group i taking 0.2 + i seconds: three groups
				// take 0.2, 1.2 and 2.2 s, ending 3.6 s after Show.
				sequence.Append(DOTween.To(() => canvasGroup.alpha, x => canvasGroup.alpha = x, 1, 0.2f + i));
			}
			sequence.Play();
		}

		/// <summary>
		/// All groups fade together over duration seconds; the default of 0 gives no visible fade.
		/// </summary>
		public void Hide(float duration = 0)
		{
			for (int i = 0; i < canvasGroups.Length; i++)
			{
				var canvasGroup = canvasGroups[i];
				DOTween.To(() => canvasGroup.alpha, x => canvasGroup.alpha = x, 0, duration);
			}
		}

		void AddView(GameObject gameObject)
		{
			// Only one message exists at a time; the old one is destroyed before the new one is
			// parented.
			if (currentWindowView != null) Destroy(currentWindowView);

			currentWindowView = gameObject;
			// The false argument keeps the object's local position, rotation and scale rather than
			// its world placement.
			currentWindowView.transform.SetParent(MessageBox, false);
		}
	}
}
