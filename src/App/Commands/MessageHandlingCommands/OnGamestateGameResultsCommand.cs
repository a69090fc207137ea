/*
 * Wraps the raw game results message in a JSON object and dispatches it; the parsing itself
 * happens in whatever handles the signal.
 */
using Assets.Scripts.Billiards.Modules.Table.Signals;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.App.Commands.MessageHandlingCommands
{
    public class OnGamestateGameResultsCommand : Command
    {
        [Inject]
        public string MessageParams { get; set; }

        [Inject]
        public ParseGamestateGameResultsSignal ParseGamestateGameResultsSignal { get; set; }

        public override void Execute()
        {
            ParseGamestateGameResultsSignal.Dispatch(new JSON(MessageParams));
        }
    }
}
