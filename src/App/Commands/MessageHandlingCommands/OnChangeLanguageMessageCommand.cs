/*
 * Reads a language code from a server message and dispatches it on the language-change signal.
 */
using Assets.Scripts.Billiards.App.Signals;
using strange.extensions.command.impl;
using UnityEngine;

namespace Assets.Scripts.Billiards.App.Commands.MessageHandlingCommands
{
    public class OnChangeLanguageMessageCommand : Command
    {
        [Inject]
        public string MessageParams { get; set; }
        [Inject]
        public ChangeLanguageSignal ChangeLanguageSignal { get; set; }


        public override void Execute()
        {
            JSON changeLanguageData = new JSON(MessageParams);
            // The raw message is logged even when it holds no language field.
            Debug.Log("ChangeLanguageFromServer: " + MessageParams);

            // If the "language" field is missing, nothing is dispatched.
            if (changeLanguageData.HasField("language"))
            {
                string language = changeLanguageData["language"].str;
                ChangeLanguageSignal.Dispatch(language);
            }
        }
    }
}
