/*
 * Loads asset bundles from URLs, keeping one bundle per URL with its version, and looks assets up
 * in them before falling back to Resources. LoadByURL is a coroutine that downloads a bundle and,
 * on success, replaces the URL's earlier bundle. GetByName tries each stored bundle in turn and
 * returns the first non-null asset, then falls back to Resources. AssetExists and GetByNameAsync
 * both go through GetByName.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Billiards.App.Services.Assets
{
    public class AssetBundlesRepository : IAssetsRepository
    {
        private readonly Dictionary<string, int> loadedBundles = new Dictionary<string, int>();
        private readonly Dictionary<string, AssetBundle> bundlesByUrl = new Dictionary<string, AssetBundle>();

        public IEnumerator LoadByURL(string url, int version)
        {
            int loadedVersion;
            // A URL is skipped only if it has a stored version at least as high. With version 3
            // stored, a request for 3 yields at once and a request for 4 downloads again. A failed
            // download stores no version, so a later call retries it.
            if (loadedBundles.TryGetValue(url, out loadedVersion) && loadedVersion >= version)
            {
                yield break;
            }
            var request = new WWW(url);
            yield return request;
            if (string.IsNullOrEmpty(request.error))
            {
                AssetBundle previous;
                if (bundlesByUrl.TryGetValue(url, out previous) && previous != null)
                {
                    // Passing false unloads the old bundle's data but keeps assets already loaded
                    // from it alive.
                    previous.Unload(false);
                }
                bundlesByUrl[url] = request.assetBundle;
                loadedBundles[url] = version;
            }
            else
            {
                Debug.LogWarning("AssetBundlesRepository: cannot load " + url + ": " + request.error);
            }
        }

        public bool AssetExists(string name)
        {
            return GetByName<UnityEngine.Object>(name) != null;
        }

        public T GetByName<T>(string name) where T : UnityEngine.Object
        {
            foreach (var bundle in bundlesByUrl.Values)
            {
                if (bundle != null && bundle.Contains(name))
                {
                    var bundleAsset = bundle.LoadAsset<T>(name);
                    if (bundleAsset != null)
                    {
                        return bundleAsset;
                    }
                }
            }
            // Reached when no bundle holds the name, or when its load gave null for type T.
            return Resources.Load<T>(name);
        }

        public void GetByNameAsync<T>(string name, Action<T> successCallback, Action failureCallback) where T : UnityEngine.Object
        {
            // Either callback runs before this method returns; nothing waits on a download.
            var asset = GetByName<T>(name);
            if (asset != null)
            {
                successCallback(asset);
            }
            else
            {
                failureCallback();
            }
        }
    }
}
