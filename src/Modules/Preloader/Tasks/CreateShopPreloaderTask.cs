/*
 * Instantiates the shop scene prefab, binds its instances and registers the object under the name
 * "ShopScene" without cross-context binding. The camera is disabled at once. A zero-delay call
 * then re-enables the camera and deactivates the object, leaving the shop hidden.
 */
using System.Collections;
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using strange.extensions.injector.api;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Preloader.Tasks
{
	public class CreateShopPreloaderTask : AbstractPrefabPreloaderTask
	{
		[Inject] public IInjector Injector { get; set; }

		protected override IEnumerator TaskCoroutine()
		{
			resourceRequest = Resources.LoadAsync(@"Prefabs/Shop/ShopScene");
			yield return resourceRequest;
			yield return null;

			GameObject loadManagedAsset = Asset as GameObject;
			GameObject shop = Object.Instantiate(loadManagedAsset) as GameObject;
			GameObjectHelper.BindInstances(shop);
			Injector.binder.Bind<GameObject>().ToValue(shop).ToName("ShopScene");
			shop.GetComponentInChildren<Camera>().enabled = false;
			DOVirtual.DelayedCall(0, () =>
			{
				shop.GetComponentInChildren<Camera>().enabled = true;
				// The camera is turned back on before deactivation, so it is enabled again when
				// the shop is next activated.
				shop.SetActive(false);
			});
			yield return base.TaskCoroutine();
		}
	}
}
