/*
 * Asks the server for a match and routes its matchmaking replies into signals. InitHandlers
 * registers the FIND_GAME, GAME_CANCELED and GAME_ENDED replies with GamestateService, and this
 * must happen before requests are sent. FindGame and ExitFindGame send requests through the
 * injected IMessageHandler. Results arrive later, only through those signals.
 */
using Assets.Scripts.Billiards.App.Signals;

namespace Assets.Scripts.Billiards.App.Services
{
    public class MatchmakingService : IGamestateServiceHandler
    {
        [Inject]
        public IMessageHandler MessageHandler { get; set; }

        [Inject]
        public OnFindGameMessageSignal OnFindGameMessageSignal { get; set; }

        [Inject]
        public OnGameCanceledMessageSignal OnGameCanceledMessageSignal { get; set; }

        [Inject]
        public OnGameEndedSignal OnGameEndedSignal { get; set; }

        public void InitHandlers(GamestateService gamestateService)
        {
            gamestateService.AddMessageHandler(LogicMessage.FIND_GAME, OnFindGameMessageSignal);
            gamestateService.AddMessageHandler(LogicMessage.GAME_CANCELED, OnGameCanceledMessageSignal);
            gamestateService.AddMessageHandler(LogicMessage.GAME_ENDED, OnGameEndedSignal);
        }

        /// <summary>
        /// The parameters are a JSON object printed to a string. For example, FindGame("8ball", 3)
        /// sends an object with game_id "8ball" and table_id 3.
        /// </summary>
        public void FindGame(string gameId, int tableId)
        {
            JSON data = new JSON();
            data.AddField("game_id", gameId);
            data.AddField("table_id", tableId);
            MessageHandler.SendMessage(LogicMessage.FIND_GAME, data.Print());
        }

        /// <summary>
        /// FIND_GAME_EXIT sends empty parameters, and no reply signal is registered for it here.
        /// </summary>
        public void ExitFindGame()
        {
            MessageHandler.SendMessage(LogicMessage.FIND_GAME_EXIT, string.Empty);
        }
    }
}
