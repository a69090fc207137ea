/*
 * Builds Strange-injected objects from prefabs. InjectAndSpawnSubPrefabs injects every component
 * under a root, inactive ones included. Then each PrefabSpawner that has not spawned yet runs its
 * IBeforSpawner hooks, spawns, has its new instance processed the same way, and runs its
 * IInitializers in ascending InitializeOrder. Reinject and InjectForceComponent inject without the
 * once-per-view guard, and BindInstances calls AutoBind on every DynamicBinder.
 */
using System.Linq;
using System.Runtime.CompilerServices;
using Assets.Scripts.Billiards.Modules;
using strange.extensions.injector.api;
using strange.extensions.injector.impl;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Scripts.Common.Helpers
{
	public static class GameObjectHelper
	{
		/// <summary>
		/// Weakly keyed record of the views injected here, so destroyed views can still be
		/// collected; the stored value is unused.
		/// </summary>
		static readonly ConditionalWeakTable<MonoBehaviour, object> injectedViews = new ConditionalWeakTable<MonoBehaviour, object>();

		public static GameObject InstantiateWithSubPrefabs(GameObject prefab, IInjector injector)
		{
			var instance = Object.Instantiate(prefab);
			InjectAndSpawnSubPrefabs(instance, injector);
			return instance;
		}

		public static void InjectAndSpawnSubPrefabs(GameObject root, IInjector injector)
		{
			object injected;
			foreach (var component in root.GetComponentsInChildren<MonoBehaviour>(true))
			{
				// a view that takes what its scene binds afterwards (BindInstances) gets it when it joins its context;
				// a view is injected once (here or when it joins)
				if (component is View && (((View)component).registeredWithContext || injectedViews.TryGetValue(component, out injected)))
				{
					continue;
				}
				try
				{
					injector.Inject(component, false);
				}
				catch (InjectionException)
				{
					// A component that fails injection is skipped and not recorded, so a later
					// call tries it again.
					continue;
				}
				if (component is View)
				{
					injectedViews.Add(component, null);
				}
			}
			foreach (var spawner in root.GetComponentsInChildren<PrefabSpawner>(true))
			{
				// A spawner that already holds its instance is skipped, so repeat calls on the
				// same root do not spawn twice.
				if (spawner.CreatedInstance != null)
				{
					continue;
				}
				foreach (var beforeSpawner in spawner.GetComponents<IBeforSpawner>())
				{
					beforeSpawner.Apply();
				}
				if (spawner.PrefabToInstantiate == null)
				{
					continue;
				}
				var created = spawner.Spawn();
				// The new instance is injected and its own spawners run before this spawner's
				// initializers receive it.
				InjectAndSpawnSubPrefabs(created, injector);
				foreach (var initializer in spawner.GetComponents<IInitializer>().OrderBy(x => x.InitializeOrder))
				{
					initializer.Initialize(created);
				}
			}
		}

		public static void Reinject(GameObject root, IInjector injector)
		{
			foreach (var component in root.GetComponentsInChildren<MonoBehaviour>(true))
			{
				injector.Inject(component, false);
			}
		}

		public static void InjectForceComponent(GameObject root, IInjector injector)
		{
			foreach (var component in root.GetComponentsInChildren<IForceInject>(true))
			{
				injector.Inject(component, false);
			}
		}

		public static void BindInstances(GameObject root)
		{
			foreach (var binder in root.GetComponentsInChildren<DynamicBinder>(true))
			{
				binder.AutoBind();
			}
		}

		public static GameObject FindInChildren(GameObject root, string name)
		{
			// The search is depth-first in child order: a match deep under an earlier child wins
			// over a later direct child, and root's own name is never compared.
			foreach (Transform child in root.transform)
			{
				if (child.name == name)
				{
					return child.gameObject;
				}
				var found = FindInChildren(child.gameObject, name);
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}
	}
}
