/*
 * Loads the settings canvas prefab, waits one extra frame, and instantiates it at the origin
 * before the base coroutine runs.
 */
using System.Collections;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Preloader.Tasks
{
	public class CreateSettingsPreloaderTask : AbstractPrefabPreloaderTask
	{
		protected override IEnumerator TaskCoroutine()
		{
			resourceRequest = Resources.LoadAsync(@"Prefabs/Settings/SettingsCanvas");
			yield return resourceRequest;
			yield return null;

			GameObject loadManagedAsset = Asset as GameObject;
			GameObject settings = Object.Instantiate(loadManagedAsset) as GameObject;			
			settings.transform.localPosition = Vector3.zero;
			
			yield return base.TaskCoroutine();
		}
	}
}
