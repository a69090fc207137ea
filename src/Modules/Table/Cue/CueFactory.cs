/*
 * Builds cue objects for shop items. One id gets a levelled prefab; every other id gets a generic
 * prefab whose sprite is loaded asynchronously by id.
 */
using UnityEngine;
using Assets.Scripts.Billiards.Modules.Shop.Models;
using Assets.Scripts.Common.Helpers;
using strange.extensions.injector.api;
using Assets.Scripts.Billiards.Modules.Preloader;

namespace Assets.Scripts.Billiards.Modules.Table.Cue
{
	public class CueFactory
	{
		[Inject]
		public BilliardsAssetManager AssetManager { get; set; }

		[Inject]
		public IInjector Injector { get; set; }

		public CueFactory ()
		{
		}

		public GameObject CreateCue(ShopCueItemVO Model)
		{
			GameObject currentCue = null;
			// The CUE_106 id uses a prefab that takes the item's level instead of a sprite.
			if(Model.Id == "CUE_106")
			{
				currentCue = GameObjectHelper.InstantiateWithSubPrefabs(Resources.Load<GameObject>("Prefabs/Table/Shared/Cues/FourSeasonsCue"), Injector);
				currentCue.GetComponent<LevelableCue>().SetLevel(Model.Level);
			} else
			{
				currentCue = GameObjectHelper.InstantiateWithSubPrefabs(Resources.Load<GameObject>("Prefabs/Table/Shared/Cues/SimpleCue"), Injector);
				SpriteChangeableCue spriteChanger = currentCue.GetComponent<SpriteChangeableCue>();
				// The callback can run after the cue is gone; the null check skips setting the
				// sprite then. The cue is returned before the sprite arrives.
				AssetManager.GetCueSpriteForCueIdAsync(Model.Id, sprite => {
					if(spriteChanger!=null && spriteChanger.gameObject != null)
					spriteChanger.SetSprite(sprite as Sprite);
				});
			}
			return currentCue;
		}
	}
}
