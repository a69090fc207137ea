/*
 * Thin instance wrapper that forwards the user id and named events with string values to the
 * AppsFlyer SDK's static calls.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Billiards.App.Helpers
{
    public class AppsFlyerService
    {
        public void SetUserIDForAppsFlyer(string userId)
        {
            AppsFlyer.setCustomerUserID(userId);
        }

        public void TrackEvent(string eventName, Dictionary<string, string> values)
        {
            AppsFlyer.trackRichEvent(eventName, values);
        }
    }
}
