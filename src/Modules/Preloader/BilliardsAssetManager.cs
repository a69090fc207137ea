/*
 * Implements IAssetsRepository by forwarding lookups to another injected repository, and adds
 * helpers for cue sprites, avatars, image downloads and text downloads. Cue sprites are looked up
 * under DynamicTextures/Cues/, and CUE_0 is loaded after injection as the fallback sprite.
 * Downloads run as coroutines on the injected ICoroutineRunner and report through callbacks,
 * passing null on failure. GetAvatar fills AvatarCacheModel on a miss and then reads the texture
 * from it. The class also exposes string-keyed audio clip and shop sprite dictionaries.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Services.Assets;
using Assets.Scripts.Common.Helpers;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace Assets.Scripts.Billiards.Modules.Preloader
{
    public class BilliardsAssetManager : IAssetsRepository
    {
		[Inject] public AvatarCacheModel AvatarCacheModel { get; set; }

		[Inject] public IAssetsRepository AssetsManager { get; set; }
		
		[Inject] public ICoroutineRunner CoroutineRunner { get; set; }

		Dictionary<string, int> androidAudioClipsDictionary = new Dictionary<string, int>();
		public Dictionary<string, int> AndroidAudioClipsDictionary
		{
			get { return androidAudioClipsDictionary; }
		}

		Dictionary<string, AudioClip> audioClipsDictionary = new Dictionary<string, AudioClip>();
		public Dictionary<string, AudioClip> AudioClipsDictionary
		{
			get { return audioClipsDictionary; }
		}

        private Dictionary<string, Sprite> shopSpriteDictionary = new Dictionary<string, Sprite>();
		public Dictionary<string, Sprite> ShopSpriteDictionary
		{
            get
            {
                return shopSpriteDictionary;
            }
            set
            {
                // An assignment takes effect only while the current dictionary is empty; once it
                // holds entries, later assignments are ignored.
                if(shopSpriteDictionary.Count == 0) shopSpriteDictionary = value;
            }
		}
        public Sprite DefalutCueSprite { get; internal set; }

        public string GraphiscServiceURL { get; internal set; }

        [PostConstruct]
        public void Initializer() {            
            // Runs after injection, so AssetsManager is already set here.
            this.DefalutCueSprite = AssetsManager.GetByName<Sprite>("DynamicTextures/Cues/CUE_0");
            this.GraphiscServiceURL = String.Empty;
        }

        public bool ContainsCueAsset(string cueId) {
            String cueName = String.Format("DynamicTextures/Cues/{0}", cueId);
            return this.AssetsManager.AssetExists( cueName );
        }

        /// <summary>
        /// The callback is invoked on both paths: with the found sprite on success, or with
        /// DefalutCueSprite on failure.
        /// </summary>
        public void GetCueSpriteForCueIdAsync( String cueId, Action<UnityEngine.Object> OnSpriteLoaded ) {
            this.AssetsManager.GetByNameAsync<Sprite>(
                String.Format("DynamicTextures/Cues/{0}", cueId),
                (cueSprite) => { OnSpriteLoaded.Invoke(cueSprite); },
                () => { OnSpriteLoaded.Invoke(DefalutCueSprite); }
            );
        }

        public Texture2D DefalutAvatar
        {
		    get;
			internal set;
		}

		/// <summary>
		/// Must be run as a coroutine. On a cache miss it waits until the download has finished and
		/// its result is cached, then reads the texture from AvatarCacheModel and passes it to the
		/// callback.
		/// </summary>
		public IEnumerator GetAvatar(int userId, string imgUrl, UnityEngine.Events.UnityAction<Texture2D> avatarTextureCallback)
		{
			if (!AvatarCacheModel.HasAvatar(userId))
            {
				yield return CoroutineRunner.StartCoroutine(FillAvatarCache(userId, imgUrl));
            }
			Texture2D texture = AvatarCacheModel.GetAvatar(userId);

			avatarTextureCallback.Invoke(texture);			
		}
	
		public void DownloadImage(string imgUrl, UnityAction<Texture2D> textureCallback)
		{
			CoroutineRunner.StartCoroutine(StartDownloadImage(imgUrl, textureCallback));
		}
		
		private IEnumerator StartDownloadImage(string imgUrl, UnityAction<Texture2D> textureCallback)
		{
            WWW url = new WWW(imgUrl);
			yield return url;
			// A texture is passed on only when the request reports no error and
			// WWWHelper.IsStaticImage accepts it; in every other case the callback receives null.
			if (string.IsNullOrEmpty(url.error) && WWWHelper.IsStaticImage(url))
			{
				textureCallback(url.texture);
			}
			else
			{
			    textureCallback(null);
			}
		}

		/// <summary>
		/// Returns the download enumerator without starting it, and GetAvatar runs it through
		/// CoroutineRunner and waits for it. Because a failed download still stores an entry, the
		/// next lookup for this user hits the cache.
		/// </summary>
		private IEnumerator FillAvatarCache(int userId, string imgUrl)
		{
			return StartDownloadImage(imgUrl, (texture) =>
											 {
												//If there was an error use default avatar.
												AvatarCacheModel.Add(userId, texture == null ? DefalutAvatar : texture);
											  }
			);
		}
		
		private bool CheckIfTextureIsRedQuestionmark(Texture2D texture) 
		{
			return texture.width == 8 && texture.height == 8;
		}

		public void DownloadText(string url, UnityEngine.Events.UnityAction<string> callback)
		{
			CoroutineRunner.StartCoroutine(StartDownloadText(url, callback));
		}

		/// <summary>
		/// Text counterpart of StartDownloadImage: it passes the response text, or null when the
		/// request reports an error.
		/// </summary>
		private IEnumerator StartDownloadText(string urlText, UnityEngine.Events.UnityAction<string> callback)
		{
			WWW url = new WWW(urlText);
			yield return url;
			if (string.IsNullOrEmpty(url.error))
			{
				callback(url.text);
			}
			else
			{
				callback(null);
			}
		}

        /// <summary>
        /// This and the two methods below pass straight through to the injected AssetsManager.
        /// </summary>
        public bool AssetExists(string name) {
            return this.AssetsManager.AssetExists(name);
        }

        public T GetByName<T>(string name) where T : UnityEngine.Object {
            return this.AssetsManager.GetByName<T>(name);
        }

        public void GetByNameAsync<T>(string name, Action<T> successCallback, Action failureCallback) where T : UnityEngine.Object {
            this.AssetsManager.GetByNameAsync<T>(name, successCallback, failureCallback);
        }
    }
}
