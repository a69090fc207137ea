/*
 * Dispatches the signal that hides the preloader image, then runs the base coroutine; no prefab is
 * loaded.
 */
using System.Collections;
using Assets.Scripts.Billiards.App.Signals;

namespace Assets.Scripts.Billiards.Modules.Preloader.Tasks
{
	public class HideBackgroundImagePreloaderTask : AbstractPrefabPreloaderTask
	{
		[Inject] public HidePreloaderImageSignal HidePreloaderImageSignal { get; set; }

		protected override IEnumerator TaskCoroutine()
		{
			HidePreloaderImageSignal.Dispatch();
			yield return base.TaskCoroutine();
		}
	}
}
