/*
 * Instantiates its configured prefab as a child of itself and remembers the instance;
 * GameObjectHelper skips a spawner once CreatedInstance is set.
 */
using UnityEngine;

namespace Assets.Scripts.Common.Helpers
{
	public class PrefabSpawner : MonoBehaviour, ISpawn
	{
		[SerializeField]
		private GameObject prefabToInstantiate;

		public GameObject PrefabToInstantiate
		{
			get { return prefabToInstantiate; }
			set { prefabToInstantiate = value; }
		}

		public GameObject CreatedInstance { get; protected set; }

		public virtual GameObject Spawn()
		{
			CreatedInstance = Instantiate(prefabToInstantiate, transform, false);
			return CreatedInstance;
		}
	}
}
