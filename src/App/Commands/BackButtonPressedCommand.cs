/*
 * Handles an ordinary back press. After a click sound, it looks at the top active window and does
 * one of three things: runs the shop's own back action, runs the lobby back action when the result
 * screen or no window is showing, or closes the top window.
 */
using SGS = Gamedesire.SGS;
using UnityEngine;
using Gamedesire.SGS.Api;
using Assets.Scripts.Billiards.Modules.Lobby;
using UnityEngine.Events;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Billiards.App.ModalWindowsManager;
using Assets.Scripts.Billiards.App.ModalWindowsManager.Elements;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Common;
using Assets.Scripts.Billiards.Leaderboard;
using Assets.Scripts.Billiards.Level;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.App.Commands
{
    public class BackButtonPressedCommand : Command
    {
        [Inject]
        public PlayButtonClickSoundSignal PlayButtonClickSoundSignal { get; set; }

        [Inject]
        public WindowManagerModel WindowManager { get; set; }

        [Inject]
        public LobbyBackButtonActionSignal LobbyBackButtonAction { get; set; }

        [Inject]
        public ShopBackButtonActionSignal ShopBackButtonAction { get; set; }

        [Inject]
        public CloseTopWindowSignal CloseWindowSignal { get; set; }

        public override void Execute()
        {
            // The sound is dispatched before routing, so every branch plays it.
            PlaySounds();
            var currentWindow = WindowManager.CurrentActiveWindow();
            // RESULT_SCREEN is grouped with NONE, so backing out of a result screen goes through
            // the lobby back action instead of simply closing it like every other window type.
            switch (currentWindow)
            {
                case Window.SHOP:
                    ShopBackButtonAction.Dispatch();
                    break;
                case Window.RESULT_SCREEN:
                case Window.NONE:
                    LobbyBackButtonAction.Dispatch();
                    break;
                default:
                    CloseWindowSignal.Dispatch();
                    break;
            }
        }

        private void PlaySounds()
        {
            PlayButtonClickSoundSignal.Dispatch();
        }
    }
}
