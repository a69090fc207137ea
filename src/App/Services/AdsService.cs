/*
 * Wraps Unity Ads. IsAdReady reports whether an ad can be shown now. ShowAd shows one and sorts
 * the result: onFinished runs only for ShowResult.Finished, and onNotFinished gets every other
 * result.
 */
using System;
using UnityEngine.Advertisements;

namespace Assets.Scripts.Billiards.App.Services
{
    public class AdsService
    {
        public bool IsAdReady()
        {
            return Advertisement.IsReady();
        }

        public void ShowAd(Action onFinished, Action<ShowResult> onNotFinished)
        {
            var options = new ShowOptions
            {
                resultCallback = result =>
                {
                    if (result == ShowResult.Finished)
                    {
                        onFinished();
                    }
                    else
                    {
                        onNotFinished(result);
                    }
                }
            };
            // Both callbacks run later from resultCallback, once the ad closes, not before Show
            // returns.
            Advertisement.Show(options);
        }
    }
}
