/*
 * Passes the raw, unparsed message string to the Galsaro purchase signal, leaving all parsing to
 * its listeners.
 */
using Assets.Scripts.Billiards.App.Signals;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.App.Commands.MessageHandlingCommands
{
    public class OnGalsaroPurchasedMessageCommand : Command
    {
        [Inject]
        public string MessageParams { get; set; }
        [Inject]
        public GalsaroPurchasedSignal GalsaroPurchasedSignal { get; set; }


        public override void Execute()
        {
            GalsaroPurchasedSignal.Dispatch(MessageParams);
        }
    }
}
