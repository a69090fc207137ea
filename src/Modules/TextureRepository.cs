/*
 * Finds a sprite in the inspector-filled list by exact name; the first match wins and an unknown
 * name gives null.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules
{
	public class TextureRepository : MonoBehaviour
	{
		[SerializeField]
		private List<Sprite> sprites = new List<Sprite>();

		public Sprite GetTextureByName(string textureName)
		{
			return sprites.Find(sprite => sprite.name == textureName);
		}
	}
}
