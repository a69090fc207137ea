/*
 * Spawner that takes its instance from the global pool for its prefab instead of instantiating it,
 * then parents it here while keeping its local transform values.
 */
using Assets.Scripts.Billiards.Modules;

namespace Assets.Scripts.Common.Helpers
{
	public class PoolSpawnerNew : PrefabSpawner
	{
		[Inject]
		public PoolGlobal PoolGlobal { get; set; }

		public override UnityEngine.GameObject Spawn()
		{
			CreatedInstance = PoolGlobal.GetPool(PrefabToInstantiate).GetPooledObject();
			CreatedInstance.transform.SetParent(transform, false);
			return CreatedInstance;
		}
	}
}
