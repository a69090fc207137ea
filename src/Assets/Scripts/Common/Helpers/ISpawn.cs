/*
 * Exposes the prefab that a spawner instantiates.
 */
using UnityEngine;

namespace Assets.Scripts.Common.Helpers
{
	public interface ISpawn
	{
		GameObject PrefabToInstantiate { get; set; }
	}
}
