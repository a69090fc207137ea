/*
 * Passes the raw, unparsed message string to the scratch cards purchase signal for its listeners
 * to parse.
 */
using Assets.Scripts.Billiards.App.Signals;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.App.Commands.MessageHandlingCommands
{
    public class OnScratchCardsPurchasedMessageCommand : Command
    {
        [Inject]
        public string MessageParams { get; set; }
        [Inject]
        public ScratchCardsPurchasedSignal ScratchCardsPurchased { get; set; }

        public override void Execute()
        {
            ScratchCardsPurchased.Dispatch(MessageParams);
        }
    }
}
