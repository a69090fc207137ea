/*
 * Fades its Image to fully transparent white over one second when HidePreloaderImageSignal fires.
 * Start adds the listener, and OnDestroy removes it after killing any tween still running on the
 * image.
 */
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Preloader
{
	public class PreloaderBackgroundImage : StrangeBehaviour
	{
		[Inject]
		public HidePreloaderImageSignal HidePreloader { get; set; }

		private Image image;

		protected override void Start()
		{
			base.Start();
			HidePreloader.AddListener(Hide);
			image = GetComponent<Image>();
		}

		private void Hide()
		{
			image.DOColor(new UnityEngine.Color(1, 1, 1, 0.0f), 1);
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();
			image.DOKill();
			HidePreloader.RemoveListener(Hide);
		}
	}
}
