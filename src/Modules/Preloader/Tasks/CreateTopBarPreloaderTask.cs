/*
 * Loads and instantiates the top bar prefab far off-screen, binds its instances, then injects and
 * spawns its sub-prefabs before the base coroutine runs.
 */
using System.Collections;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using strange.extensions.injector.api;

namespace Assets.Scripts.Billiards.Modules.Preloader.Tasks
{
	public class CreateTopBarPreloaderTask : AbstractPrefabPreloaderTask
	{
		[Inject] public IInjector Injector { get; set; }

		protected override IEnumerator TaskCoroutine()
		{
			resourceRequest = Resources.LoadAsync(@"Prefabs/TopBar/TopBar");
			yield return resourceRequest;
			yield return null;

			GameObject loadManagedAsset = Asset as GameObject;
			GameObject topbar = Object.Instantiate(loadManagedAsset) as GameObject;
			// An offset of 10000 on x and y keeps the bar out of view until it is repositioned.
			topbar.transform.localPosition = new Vector3(10000, 10000, 0);
			GameObjectHelper.BindInstances(topbar);
			GameObjectHelper.InjectAndSpawnSubPrefabs(topbar, Injector);
			yield return base.TaskCoroutine();
		}
	}
}
