/*
 * Runs after a guest account is converted to Fb. It removes the stored guest, dispatches a logout,
 * and then logs in again automatically with the provider derived from the injected LoginTypes
 * value.
 */
using Assets.Scripts.Billiards.App.ModalWindowsManager;
using Assets.Scripts.Billiards.App.ModalWindowsManager.Elements;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Services.Player;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Billiards.Modules.Lobby.MessageBox;
using Assets.Scripts.Common.Helpers;
using Gamedesire.Common.Tools;
using Gamedesire.Core.Required.Localize;
using Gamedesire.Core.Required.Networking;
using Gamedesire.SGS.Api;
using strange.extensions.command.impl;
using UnityEngine;
using UnityEngine.Events;

namespace Assets.Scripts.Billiards.App.Commands.GuestConvertToFb
{
    public class SucceedConvertGuestToFbCommand : Command
    {
        [Inject]
        public LogoutRequestedSignal LogoutRequestedSignal { get; set; }

        [Inject]
        public AutoLoginModel AutoLoginModel { get; set; }

        [Inject]
        public GuestModeModel GuestModeModel { get; set; }

        [Inject]
        public IPlayerService PlayerService { get; set; }

        [Inject]
        public LoginTypes LoginType { get; set; }

        public override void Execute()
        {
            // Guest removal comes before the logout signal and the new login; the failure command
            // skips this step and keeps the guest.
            GuestModeModel.RemoveGuest();
            LogoutRequestedSignal.Dispatch();
            AutoLoginModel.LoginTo(LoginType.ToLoginProvider());
        }
    }
}
