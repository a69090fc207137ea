/*
 * Chooses a parser for a profile message: messages with a "user_id" field go to the player profile
 * signal, and all others go to the player info signal.
 */
using Assets.Scripts.Billiards.App.Signals;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.App.Commands.MessageHandlingCommands
{
    public class OnLoadPlayerProfileMessageCommand : Command
    {
        [Inject]
        public string MessageParams { get; set; }
        [Inject]
        public ParsePlayerInfoSignal ParsePlayerInfoSignal { get; set; }
        [Inject]
        public ParsePlayerProfileSignal ParsePlayerProfileSignal { get; set; }

        public override void Execute()
        {
            var data = new JSON(MessageParams);

            if (data.HasField("user_id"))
            {
                ParsePlayerProfileSignal.Dispatch(data);
            }
            else
            {
                ParsePlayerInfoSignal.Dispatch(data);
            }
        }
    }
}
