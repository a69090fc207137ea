/*
 * Keeps one Pool per prefab; the first GetPool call for a prefab creates it as a named child
 * object. Both coroutines handle one prefab per frame. The first creates pools for the configured
 * prefabs, and the second fills every existing pool with objectsToPrecreate copies. Run them in
 * that order, or the configured pools stay empty.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules
{
	public class PoolGlobal : MonoBehaviour, IBindable
	{
		[SerializeField]
		private List<GameObject> prefabsToPool = new List<GameObject>();

		[SerializeField]
		private int objectsToPrecreate = 1;

		private readonly Dictionary<GameObject, Pool> pools = new Dictionary<GameObject, Pool>();

		public Pool GetPool(GameObject prefab)
		{
			Pool pool;
			if (!pools.TryGetValue(prefab, out pool))
			{
				GameObject poolObject = new GameObject();
				poolObject.name = prefab.name + "Pool";
				poolObject.transform.SetParent(transform, false);
				pool = poolObject.AddComponent<Pool>();
				pool.Prefab = prefab;
				pools.Add(prefab, pool);
			}
			return pool;
		}

		public IEnumerator PreCreatePool()
		{
			foreach (GameObject prefab in prefabsToPool)
			{
				GetPool(prefab);
				yield return null;
			}
		}

		public IEnumerator PrecreateObjectsFromPool()
		{
			// The values are copied to a list because GetPool may add pools while the coroutine is
			// suspended.
			foreach (Pool pool in new List<Pool>(pools.Values))
			{
				pool.Precreate(objectsToPrecreate);
				yield return null;
			}
		}
	}
}
