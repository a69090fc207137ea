/*
 * Instantiates the player profile prefab, binds its instances and injects and spawns its
 * sub-prefabs. It registers the object across contexts under the name "PlayerProfile". The camera
 * is switched off at once. A zero-delay call then turns the camera back on and deactivates the
 * whole object, so the profile stays hidden until something activates it.
 */
using System.Collections;
using Assets.Scripts.Billiards.Modules.PlayerProfile.View;
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using strange.extensions.injector.api;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Preloader.Tasks
{
	public class CreatePlayerProfilePreloaderTask : AbstractPrefabPreloaderTask
	{
		[Inject] public IInjector Injector { get; set; }

		protected override IEnumerator TaskCoroutine()
		{
			resourceRequest = Resources.LoadAsync<GameObject>(@"Prefabs/PlayerProfile/PlayerProfile");
			yield return resourceRequest;
			yield return null;

			var reource = Asset as GameObject;
			GameObject playerProfileObject = Object.Instantiate(reource) as GameObject;
			GameObjectHelper.BindInstances(playerProfileObject);
			GameObjectHelper.InjectAndSpawnSubPrefabs(playerProfileObject, Injector);
			Injector.binder.Bind<GameObject>().ToValue(playerProfileObject).ToName("PlayerProfile").CrossContext();
			playerProfileObject.GetComponentInChildren<Camera>().enabled = false;
			// Until this deferred call runs on a later DOTween update, the object stays active
			// with its camera disabled.
			DOVirtual.DelayedCall(0, () =>
			{
				playerProfileObject.GetComponentInChildren<Camera>().enabled = true;
				playerProfileObject.SetActive(false);
			});
			yield return base.TaskCoroutine();
		}
	}
}
