/*
 * Turns the injected login status and login-type string into one analytics event and sends it at
 * once. The string is passed through unchanged, so the dispatcher decides which provider name
 * appears.
 */
using Assets.Scripts.Billiards.App.Analytics.Event;
using Assets.Scripts.Billiards.App.Analytics.Helper;
using Assets.Scripts.Billiards.App.Analytics.Service;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.App.Analytics.Commands
{
    // Sends each step of a login (attempt, success, failure, cancel, logout) with its provider
    public class LoginStatusCommand : Command
    {
        [Inject]
        public AnalyticsService AnalyticsService { get; set; }

        [Inject]
        public AnalyticsEvents AnalyticsEvents { get; set; }

        [Inject]
        public LoginStatuses LoginStatus { get; set; }

        [Inject]
        public string LoginType { get; set; }

        public override void Execute()
        {
            AnalyticsService.SendEvent(AnalyticsEvents.PrepareLoginStatus(LoginStatus, LoginType));
        }
    }
}
