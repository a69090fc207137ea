/*
 * Instantiates the global services prefab at the origin, injects and spawns its sub-prefabs, then
 * binds its instances. The PoolGlobal component inside first pre-creates its pool and then
 * pre-creates objects from it. Each step is awaited in turn before the base coroutine runs.
 */
using System.Collections;
using Assets.Scripts.Common.Helpers;
using strange.extensions.injector.api;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Preloader.Tasks
{
	public class CreateGlobalServicesPreloaderTask : AbstractPrefabPreloaderTask
	{
		[Inject] public IInjector Injector { get; set; }

		protected override IEnumerator TaskCoroutine()
		{
			resourceRequest = Resources.LoadAsync(@"Prefabs/GlobalServices");
			yield return resourceRequest;
			yield return null;

			//GlobalServices
			GameObject loadManagedAsset = Asset as GameObject;
			GameObject globalServices = Object.Instantiate(loadManagedAsset) as GameObject;
			globalServices.transform.localPosition = new Vector3(0, 0, 0);
			GameObjectHelper.InjectAndSpawnSubPrefabs(globalServices, Injector);
			GameObjectHelper.BindInstances(globalServices);

			yield return null;

			var globalPool = globalServices.GetComponentInChildren<PoolGlobal>();
			// The pool must exist before objects are taken from it, so this coroutine is awaited
			// before the next one starts.
			yield return CoroutineRunner.StartCoroutine(globalPool.PreCreatePool());
			yield return CoroutineRunner.StartCoroutine(globalPool.PrecreateObjectsFromPool());

			yield return base.TaskCoroutine();
		}
	}
}
