/*
 * Configures a spawner's new instance; a lower InitializeOrder runs first.
 */
using UnityEngine;

namespace Assets.Scripts.Common.Helpers
{
	public interface IInitializer
	{
		int InitializeOrder { get; set; }
		void Initialize(GameObject spawnedObject);
	}
}
