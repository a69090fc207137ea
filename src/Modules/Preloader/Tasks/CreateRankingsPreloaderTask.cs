/*
 * Loads the global rankings prefab and instantiates it with sub-prefabs via the injector. It binds
 * the GlobalRankingsWindow found inside as a singleton, so later injections receive this instance.
 * The object is deactivated before the base coroutine runs.
 */
using System.Collections;
using UnityEngine;
using Assets.Scripts.Billiards.Modules.Rankings.Services;
using Assets.Scripts.Billiards.Modules.Rankings.View;
using strange.extensions.injector.api;
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.Billiards.Modules.Preloader.Tasks
{
	public class CreateRankingsPreloaderTask : AbstractPrefabPreloaderTask
	{
		[Inject] public IInjector Injector { get; set; }

		protected override IEnumerator TaskCoroutine()
		{
			resourceRequest = Resources.LoadAsync(@"Prefabs/Rankings/GlobalRankings");
			yield return resourceRequest;
			yield return null;

			GameObject loadManagedAsset = Asset as GameObject;
			GameObject rankingsObject = GameObjectHelper.InstantiateWithSubPrefabs(loadManagedAsset, Injector);
			var rankings = rankingsObject.GetComponentInChildren<GlobalRankingsWindow>();
			Injector.binder.Bind<GlobalRankingsWindow>().ToValue(rankings).ToSingleton();
			// Deactivation happens after binding; the binding still holds the window instance.
			rankingsObject.SetActive(false);

			yield return base.TaskCoroutine();
		}
	}
}
