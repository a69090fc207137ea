/*
 * Keeps avatar textures in memory keyed by user id; Add replaces any texture already stored for
 * that id, and GetAvatar returns null when none is cached.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Billiards.App.Models
{
    public class AvatarCacheModel
    {
        private Dictionary<int, Texture2D> textureCache = new Dictionary<int, Texture2D>();

        public bool HasAvatar(int userId)
        {
            return textureCache.ContainsKey(userId);
        }

        public void Add(int userId, Texture2D texture)
        {
            textureCache[userId] = texture;
        }

        public Texture2D GetAvatar(int userId)
        {
            Texture2D result;
            textureCache.TryGetValue(userId, out result);
            return result;
        }
    }
}
