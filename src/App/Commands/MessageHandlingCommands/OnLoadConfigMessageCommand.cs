/*
 * Parses the game config message and dispatches it, spreading the work over frames with a
 * coroutine.
 */
using System.Collections;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Common.Helpers;
using strange.extensions.command.impl;
using UnityEngine;

namespace Assets.Scripts.Billiards.App.Commands.MessageHandlingCommands
{
    public class OnLoadConfigMessageCommand : Command
    {
        [Inject]
        public string MessageParams { get; set; }
        [Inject]
        public GameConfigResultSignal GameConfigResultSignal { get; set; }
        [Inject]
        public ICoroutineRunner CoroutineRunner { get; set; }

        public override void Execute()
        {
            // Retain must come before the coroutine starts so the command survives until Release
            // at the end of AsyncHandle.
            Retain();
            CoroutineRunner.StartCoroutine(AsyncHandle());
        }

        private IEnumerator AsyncHandle()
        {
            // The waits put the JSON parse and the dispatch in separate frames, one after the
            // other.
            yield return new WaitForEndOfFrame();

            JSON json = new JSON(MessageParams);

            yield return new WaitForEndOfFrame();

            GameConfigResultSignal.Dispatch(json);
            Release();
        }
    }
}
