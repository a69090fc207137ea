/*
 * Loads the lobby scene prefab and then three lobby card prefabs, waiting on each load. It then
 * instantiates the lobby at the origin and binds its instances before the base coroutine runs.
 */
using System.Collections;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Preloader.Tasks
{
	public class CreateLobbyPreloaderTask : AbstractPrefabPreloaderTask
	{
		protected override IEnumerator TaskCoroutine()
		{
			resourceRequest = Resources.LoadAsync(@"Prefabs/Lobby/LobbyScene");
			yield return resourceRequest;

			// Each card prefab load is awaited in turn before the lobby is instantiated.
			yield return Resources.LoadAsync(@"Prefabs/Lobby/ProperLobby/LobbyCardBase");
			yield return Resources.LoadAsync(@"Prefabs/Lobby/ProperLobby/StakeCardBackContent");
			yield return Resources.LoadAsync(@"Prefabs/Lobby/ProperLobby/StakeCardFrontContent");

			GameObject loadManagedAsset = Asset as GameObject;
			GameObject lobby = Object.Instantiate(loadManagedAsset) as GameObject;
			lobby.transform.localPosition = new Vector3(0, 0, 0);
			GameObjectHelper.BindInstances(lobby);
			
			yield return base.TaskCoroutine();
		}
	}
}
