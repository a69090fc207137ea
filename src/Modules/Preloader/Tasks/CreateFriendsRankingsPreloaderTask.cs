/*
 * Loads the friends ranking prefab and instantiates it together with its sub-prefabs via the
 * injector. It then binds the FriendsRankingWindow found inside as a singleton, so later
 * injections receive this instance. The object is deactivated before the base task coroutine runs.
 */
using System.Collections;
using UnityEngine;
using Assets.Scripts.Billiards.Modules.Rankings.View;
using strange.extensions.injector.api;
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.Billiards.Modules.Preloader.Tasks
{
	public class CreateFriendsRankingsPreloaderTask : AbstractPrefabPreloaderTask
	{
		[Inject] public IInjector Injector { get; set; }

		protected override IEnumerator TaskCoroutine()
		{
			resourceRequest = Resources.LoadAsync(@"Prefabs/FriendsRankings/FriendsRanking");
			yield return resourceRequest;
			yield return null;

			GameObject loadManagedAsset = Asset as GameObject;
			GameObject friendsRankingObject = GameObjectHelper.InstantiateWithSubPrefabs(loadManagedAsset, Injector);
			var friendsRanking = friendsRankingObject.GetComponentInChildren<FriendsRankingWindow>();
			Injector.binder.Bind<FriendsRankingWindow>().ToValue(friendsRanking).ToSingleton();
			// Deactivation happens after binding; the binding still holds the window instance.
			friendsRankingObject.SetActive(false);

			yield return base.TaskCoroutine();
		}
	}
}
