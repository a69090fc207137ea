/*
 * Keeps an estimate of server time in Unix seconds. Setting Timestamp stores the offset between
 * the local and server clocks. A coroutine started in Init then recomputes server time from the
 * local clock every second while the app is in its post-login state. Tick listeners are notified
 * through the observable value.
 */
using System;
using System.Collections;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.App.Models
{
    public class ServerTimeModel
    {
        private static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        /// <summary>
        /// Starts at local time until a server value is set.
        /// </summary>
        private NotifiableValue<long> timestamp = new NotifiableValue<long>(LocalTimestamp);
        private long localTimeToServerTimeDifference;

        [Inject]
        public ICoroutineRunner CoroutineRunner { get; set; }

        [Inject]
        public AppStateModel AppStateModel { get; set; }

        [PostConstruct]
        public void Init()
        {
            CoroutineRunner.StartCoroutine(Tick());
        }

        public long Timestamp
        {
            get { return timestamp.Value; }
            set
            {
                timestamp.Value = value;
                // For example, local time 1000 and server time 990 give a difference of 10, so
                // later ticks compute local time − 10.
                localTimeToServerTimeDifference = LocalTimestamp - timestamp;
            }
        }

        private static long LocalTimestamp
        {
            // Whole seconds since the Unix epoch; the cast truncates fractions.
            get { return (long) DateTime.UtcNow.Subtract(UnixEpoch).TotalSeconds; }
        }

        private IEnumerator Tick()
        {
            // Endless loop that lasts as long as the coroutine runs; before the post-login state
            // the value is not advanced.
            for (;;)
            {
                yield return new WaitForSeconds(1f);

                if (AppStateModel.IsInPostLoginState)
                {
                    timestamp.Value = LocalTimestamp - localTimeToServerTimeDifference;
                }
            }
        }

        public void AddTickListener(Action action)
        {
            // Listeners run on each ValueChanged of the timestamp; unregister them with
            // RemoveTickListener when they are no longer needed.
            timestamp.ValueChanged += action;
        }

        public void RemoveTickListener(Action action)
        {
            timestamp.ValueChanged -= action;
        }
    }
}
