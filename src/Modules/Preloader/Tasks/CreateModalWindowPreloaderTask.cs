/*
 * Loads and instantiates the modal window constructor prefab. It parents the instance under the
 * root context view's transform and binds its instances before the base coroutine runs.
 */
using System.Collections;
using Assets.Scripts.Billiards.App;
using Assets.Scripts.Common.Helpers;
using strange.extensions.injector.api;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Preloader.Tasks
{
	public class CreateModalWindowPreloaderTask : AbstractPrefabPreloaderTask
	{
		[Inject] public IInjector Injector { get; set; }

		[Inject] public RootContext rootContext { get; set; }

		protected override IEnumerator TaskCoroutine()
		{
			resourceRequest = Resources.LoadAsync(@"Prefabs/Windows/ModalWindowConstructor");
			yield return resourceRequest;

			yield return null;

			GameObject loadManagedAsset = Asset as GameObject;
			var modalWindowConstructor = Object.Instantiate(loadManagedAsset) as GameObject;
			// The cast throws if the context view is not a GameObject.
			modalWindowConstructor.transform.SetParent(((GameObject) rootContext.contextView).transform);
			GameObjectHelper.BindInstances(modalWindowConstructor);

			yield return base.TaskCoroutine();
		}
	}
}
