using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Billiards.App.Helpers
{
    public class AppsFlyerService
    {
        public string UserId { get; private set; }

        public void SetUserIDForAppsFlyer(string userId)
        {
            UserId = userId;
        }

        public void TrackEvent(string eventName, Dictionary<string, string> values)
        {
            Debug.Log("AppsFlyer event " + eventName + " (" + values.Count + " values) for user " + UserId);
        }
    }
}
