/*
 * Keeps inactive copies of one prefab under this object and hands them out on request. Precreate
 * fills the stack, and GetPooledObject pops a copy, or instantiates a new one when the stack is
 * empty. ReturnPooledObject deactivates a copy and pushes it back. Components that implement
 * IPoolableBehaviour are notified when a copy is reused and when it is returned.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules
{
	public class Pool : MonoBehaviour
	{
		private readonly Stack<GameObject> pooledObjects = new Stack<GameObject>();

		public GameObject Prefab { get; set; }

		public void Precreate(int count)
		{
			for (int i = 0; i < count; i++)
			{
				GameObject pooledObject = Instantiate(Prefab);
				pooledObject.SetActive(false);
				pooledObject.transform.SetParent(transform, false);
				pooledObjects.Push(pooledObject);
			}
		}

		public GameObject GetPooledObject(Action<GameObject> prepare = null)
		{
			// A fresh instance skips SetActive and the StartAfterPool calls, and keeps the
			// prefab's own active state.
			if (pooledObjects.Count == 0)
			{
				GameObject newObject = Instantiate(Prefab);
				if (prepare != null)
				{
					prepare(newObject);
				}
				return newObject;
			}

			GameObject pooledObject = pooledObjects.Pop();
			pooledObject.transform.SetParent(null);
			if (prepare != null)
			{
				prepare(pooledObject);
			}
			// Activated only after prepare, so prepare runs on the still inactive object.
			pooledObject.SetActive(true);
			foreach (IPoolableBehaviour poolable in pooledObject.GetComponentsInChildren<IPoolableBehaviour>(true))
			{
				poolable.StartAfterPool();
			}
			return pooledObject;
		}

		public void ReturnPooledObject(GameObject pooledObject)
		{
			foreach (IPoolableBehaviour poolable in pooledObject.GetComponentsInChildren<IPoolableBehaviour>(true))
			{
				poolable.OnReturnToPool();
			}
			pooledObject.SetActive(false);
			pooledObject.transform.SetParent(transform, false);
			pooledObjects.Push(pooledObject);
		}
	}
}
