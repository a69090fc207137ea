/*
 * Downloads a bundle list from the CDN and splits its entries into blocking and non-blocking
 * lists. GetRequiredAssets is a coroutine that waits on a WWW request, so it must be run as one.
 * The two lists can be read only after it ends. Both lists start empty in the constructor and are
 * refilled on each successful run.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.App.Services.Assets
{
    public class RequiredBundlesService
    {
        public class BundleInfo
        {
            public string url;
            public int version;
        }

        public List<BundleInfo> RequiredBlockingBundles { get; private set; }
        public List<BundleInfo> RequiredNonBlockingBundles { get; private set; }

        public RequiredBundlesService()
        {
            RequiredBlockingBundles = new List<BundleInfo>();
            RequiredNonBlockingBundles = new List<BundleInfo>();
        }

        public IEnumerator GetRequiredAssets()
        {
            var request = new WWW(WebAddress.LinkToCDN() + "bundles.json");
            yield return request;
            if (!string.IsNullOrEmpty(request.error))
            {
                Debug.LogWarning("RequiredBundlesService: no bundle list: " + request.error);
                // On a network error both lists keep what they held before, since clearing happens
                // only after a successful download.
                yield break;
            }

            RequiredBlockingBundles.Clear();
            RequiredNonBlockingBundles.Clear();
            JSON bundles = new JSON(request.text)["bundles"];
            // If the response has no bundles array, both lists stay empty, because they were
            // already cleared above.
            if (bundles == null || !bundles.IsArray)
            {
                yield break;
            }
            foreach (JSON bundle in bundles.list)
            {
                var info = new BundleInfo { url = bundle["url"].str, version = (int)bundle["version"].n };
                // An entry with no blocking field, or with it set to false, counts as
                // non-blocking. For example, an entry with url a and version 3 and no blocking
                // field goes into RequiredNonBlockingBundles with version 3.
                if (bundle.HasField("blocking") && bundle["blocking"].b)
                {
                    RequiredBlockingBundles.Add(info);
                }
                else
                {
                    RequiredNonBlockingBundles.Add(info);
                }
            }
        }
    }
}
