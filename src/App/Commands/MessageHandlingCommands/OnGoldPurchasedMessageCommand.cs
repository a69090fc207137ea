/*
 * Passes the raw, unparsed message string to the gold purchase signal, leaving all parsing to its
 * listeners.
 */
using Assets.Scripts.Billiards.App.Signals;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.App.Commands.MessageHandlingCommands
{
    public class OnGoldPurchasedMessageCommand : Command
    {
        [Inject]
        public string MessageParams { get; set; }
        [Inject]
        public GoldPurchasedSignal GoldPurchasedSignal { get; set; }


        public override void Execute()
        {
            GoldPurchasedSignal.Dispatch(MessageParams);
        }
    }
}
