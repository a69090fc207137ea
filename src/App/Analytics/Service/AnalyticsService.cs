/*
 * Sends analytics events to a fixed stats endpoint. SendEvent starts a coroutine on the injected
 * runner, which posts the event JSON as a form field named data and yields until the request
 * finishes.
 */
using System.Text;
using Assets.Scripts.Billiards.App.Analytics.Event;
using Gamedesire.Common.Data;
using System.Collections;
using Assets.Scripts.Common.Helpers;
using Gamedesire.Common.Tools;
using Gamedesire.Core.Required.Networking;
using UnityEngine;

namespace Assets.Scripts.Billiards.App.Analytics.Service
{
    public class AnalyticsService
    {
        [Inject]
        public ICoroutineRunner RoutineRunner { get; set; }

        public AnalyticsService()
        {
        }

        IEnumerator SendAnalyticsEvent(JSON eventData)
        {
            string url = "http://stats.example";
            // The JSON text is URL-escaped so it travels as a single form value; the response is
            // never inspected.
            string stringToEncode = "data=" + WWW.EscapeURL(eventData.Print(false));
            byte[] rawData = Encoding.UTF8.GetBytes(stringToEncode);
            WWW www = new WWW(url, rawData);
            yield return www;
        }

        public void SendEvent(JSON json)
        {
            RoutineRunner.StartCoroutine(SendAnalyticsEvent(json));
        }
    }
}
