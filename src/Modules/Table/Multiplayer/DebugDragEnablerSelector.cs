/*
 * Apply clears PrefabToInstantiate on the PrefabSpawner of the same GameObject, whatever the app
 * state, so that spawner is left with no prefab when IBeforSpawner steps run before spawning.
 */
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.Modules.Multiplayer;

namespace Assets.Scripts.Billiards.Modules.Table.Multiplayer
{
	public class DebugDragEnablerSelector: StrangeBehaviour, IBeforSpawner
	{
		public DebugDragEnablerSelector ()
		{
		}

		[Inject]
		public AppStateModel AppStateModel {get;set;}

		public void Apply()
		{
			PrefabSpawner prefabSpawner = GetComponent<PrefabSpawner> ();

			prefabSpawner.PrefabToInstantiate = null;
		}
	}
}
