/*
 * Responds to a lost player service connection by logging out and then telling the player why. If
 * the device has no network it marks internet as unavailable; otherwise it shows the
 * lost-connection window.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.ModalWindowsManager;
using Assets.Scripts.Billiards.App.ModalWindowsManager.Elements;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Billiards.Modules.Lobby.ErrorWindow;
using Assets.Scripts.Billiards.Modules.Lobby.Models;
using Assets.Scripts.Common.Helpers;
using strange.extensions.command.impl;
using UnityEngine;

namespace Assets.Scripts.Billiards.App.Commands
{
    public class PlayerServiceConnectionIssueCommand : Command
    {
        [Inject]
        public ErrorTypes ErrorType { get; set; }
        [Inject]
        public LogoutRequestedSignal LogoutRequestedSignal { get; set; }
        [Inject]
        public ConnectToInternetModel ConnectToInternetModel { get; set; }
        [Inject]
        public ShowLostConnectionWindowSignal ShowLostConnectionWindowSignal { get; set; }
        [Inject]
        public ApplicationModel ApplicationModel { get; set; }

        public override void Execute()
        {
            // Logout is skipped while the application is terminating, but the reachability check
            // below still runs.
            if(!ApplicationModel.AppIsTerminate)
                LogoutRequestedSignal.Dispatch();

            // NotReachable only flips the CanConnectToInternet value; the lost-connection window
            // is shown only when the device reports some network available.
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                ConnectToInternetModel.CanConnectToInternet.Value = false;
            }
            else
            {
                ShowLostConnectionWindowSignal.Dispatch();
            }
        }
    }
}
