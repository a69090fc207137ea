/*
 * Passes the raw, unparsed message string to the tricks purchase signal for its listeners to
 * parse.
 */
using Assets.Scripts.Billiards.App.Signals;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.App.Commands.MessageHandlingCommands
{
    public class OnTricksPurchasedMessageCommand : Command
    {
        [Inject]
        public string MessageParams { get; set; }
        [Inject]
        public TricksPurchasedSignal TricksPurchasedSignal { get; set; }

        public override void Execute()
        {
            TricksPurchasedSignal.Dispatch(MessageParams);
        }
    }
}
