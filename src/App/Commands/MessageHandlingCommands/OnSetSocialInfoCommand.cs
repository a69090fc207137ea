/*
 * Only logs the social info message; it changes no state.
 */
using Assets.Scripts.Billiards.App.Signals;
using strange.extensions.command.impl;
using UnityEngine;

namespace Assets.Scripts.Billiards.App.Commands.MessageHandlingCommands
{
    public class OnSetSocialInfoCommand : Command
    {
        [Inject]
        public string MessageParams { get; set; }

        public override void Execute()
        {
            Debug.Log("OnSetSocialInfoCommand: " + MessageParams);
        }
    }
}
