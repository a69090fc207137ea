/*
 * Inspector-filled holder for preloaded assets: a default avatar texture plus lists of achievement
 * sprites, prefabs, sounds and generic shop sprites. It holds data only and has no methods of its
 * own.
 */
using Assets.Scripts.Billiards.Modules.PlayerProfile.Controllers.Achievements;
using Assets.Scripts.Common.Helpers;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Preloader
{
	public class AssetPreloadHolder : StrangeBehaviour
	{
		public Texture2D DefaultAvatar;
		public List<AchievementSprites> Achievements = new List<AchievementSprites>();
		public List<GameObject> Prefabs = new List<GameObject>();
		public List<AudioClip> Sounds = new List<AudioClip>();
		public List<Sprite> ShopGenericItem = new List<Sprite>();
	}
}
