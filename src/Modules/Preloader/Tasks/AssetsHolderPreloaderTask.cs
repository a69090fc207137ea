/*
 * Loads the AssetsHolder prefab from Resources, instantiates it and copies its shop sprites,
 * default avatar and sounds into the injected asset manager's dictionaries, keyed by asset name.
 * The sound system is initialised and the map-root sound signal dispatched only after those
 * dictionaries are filled; the base task coroutine runs last.
 */
using System.Collections;
using Entity;
using UnityEngine;
using Assets.Scripts.Billiards.App;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.Modules.Preloader.Signals;
using strange.extensions.injector.api;

namespace Assets.Scripts.Billiards.Modules.Preloader.Tasks
{
	public class AssetsHolderPreloaderTask : AbstractPrefabPreloaderTask
	{
		[Inject] public BilliardsAssetManager AssetManager { get; set; }
		[Inject] public MapRootSoundSignal MapRootSoundSignal { get; set; }
		[Inject] public IInjector Injector { get; set; }
		[Inject] public SoundSystem SoundSystem { get; set; }

		protected override IEnumerator TaskCoroutine(){
			resourceRequest = Resources.LoadAsync(@"Prefabs/AssetManager/AssetsHolder");
			yield return resourceRequest;
			GameObject loadManagedAsset = Asset as GameObject;
			GameObject instantiatedAsset = Object.Instantiate(loadManagedAsset);

			var preloadHolder = instantiatedAsset.GetComponent<AssetPreloadHolder>();

			//sprites
			foreach (var spriteItem in preloadHolder.ShopGenericItem) {
				// Dictionary.Add throws on a duplicate key, so two sprites with the same name stop
				// the coroutine here.
				AssetManager.ShopSpriteDictionary.Add(spriteItem.name, spriteItem);
			}
			AssetManager.DefalutAvatar = preloadHolder.DefaultAvatar;

			//sounds
			AndroidNativeAudio.makePool(32);
			foreach (var audioItem in preloadHolder.Sounds){
				// Empty slots in the holder's sound list are logged and skipped.
				if(audioItem == null){
					Debug.LogWarning("AssetsHolderPreloaderTask: audio item == null");
					continue;
				}
				
				AssetManager.AudioClipsDictionary.Add(audioItem.name, audioItem);
				// The native path is built from the clip name, so a clip named "Break" loads
				// "Sounds/Break.mp3".
				AssetManager.AndroidAudioClipsDictionary.Add(audioItem.name, AndroidNativeAudio.load("Sounds/" +
				                                                                                     audioItem.name + ".mp3"));
			}

			SoundSystem.Init ();

			MapRootSoundSignal.Dispatch();
			yield return base.TaskCoroutine();
		}
	}
}
