/*
 * Handles cue, trick and scratch card traffic with the gamestate server. When GamestateService
 * calls InitHandlers on connect, this class keeps that service as its message handler. It
 * registers five injected signals under the same ids it later sends requests with, so each reply
 * is dispatched to the matching signal. Request methods need InitHandlers to have run first,
 * because messageHandler is null until then.
 */
using Assets.Scripts.Billiards.App.Helpers;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.ItemModels;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.Modules.Scratch;

namespace Assets.Scripts.Billiards.App.Services.Item
{
    public class ItemService : IGamestateServiceHandler, IItemService
    {
        [Inject]
        public OnSelectCueMessageSignal OnSelectCue { get; set; }

        [Inject]
        public OnTrickUsed OnTrickUsed { get; set; }

        [Inject]
        public OnGetScratchSignal OnGetScratchSignal { get; set; }

        [Inject]
        public ScratchModel ScratchModel { get; set; }

        [Inject]
        public OnScratchcardChargedResponseSignal OnScratchcardCharged { get; set; }

        [Inject]
        public OnScratchcardAwardedResponseSignal ScratchAwardedResponse { get; set; }

        /// <summary>
        /// Set only by InitHandlers, and every request method sends through it.
        /// </summary>
        private IMessageHandler messageHandler { get; set; }

        public void InitHandlers(global::Assets.Scripts.Billiards.App.Services.GamestateService gamestateService)
        {
            messageHandler = gamestateService;
            // Each id serves both as the outgoing request id and as the key under which the
            // reply's data string is dispatched.
            messageHandler.AddMessageHandler(LogicMessage.SELECT_CUE, OnSelectCue);
            messageHandler.AddMessageHandler(LogicMessage.USE_TRICK, OnTrickUsed);
            messageHandler.AddMessageHandler(LogicMessage.GET_SCRATCH_CARD, OnGetScratchSignal);
            messageHandler.AddMessageHandler(LogicMessage.AWARD_SCRATCH_CARD_PRIZE, ScratchAwardedResponse);
            messageHandler.AddMessageHandler(LogicMessage.SCRATCH_CARD_CHARGED, OnScratchcardCharged);
        }

        public void SelectCue(string id)
        {
            var jsonData = new JSON();
            // Builds a JSON object whose single field cue_id holds the given id.
            jsonData.AddField("cue_id", id);
            messageHandler.SendMessage(LogicMessage.SELECT_CUE, jsonData.ToString());
        }

        public void UseTrick()
        {
            // Requests without parameters send an empty string as their payload.
            messageHandler.SendMessage(LogicMessage.USE_TRICK, string.Empty);
        }

        public void GetScratchCard()
        {
            var jsonData = new JSON();
            // The current ScratchModel version is the only field sent with the request.
            jsonData.AddField("version", ScratchModel.Version);
            messageHandler.SendMessage(LogicMessage.GET_SCRATCH_CARD, jsonData.ToString());
        }

        public void RequestScratchcardCharged()
        {
            messageHandler.SendMessage(LogicMessage.SCRATCH_CARD_CHARGED, string.Empty);
        }

        public void RequestScratchcardAward()
        {
            messageHandler.SendMessage(LogicMessage.AWARD_SCRATCH_CARD_PRIZE, string.Empty);
        }
    }
}
