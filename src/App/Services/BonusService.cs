/*
 * Sends bonus claims to the server and routes the server's replies into signals. InitHandlers must
 * run before replies arrive, because it registers one reply signal per bonus message with
 * GamestateService. Each Claim or Get method sends a single message with an empty parameter string
 * through the injected IMessageHandler. The outcome comes back later through the matching signal,
 * never as a return value.
 */
using Assets.Scripts.Billiards.App.Signals;

namespace Assets.Scripts.Billiards.App.Services
{
    public class BonusService : IGamestateServiceHandler
    {
        /// <summary>
        /// Filled by the Strange IoC injector, so all of these are null until injection has run.
        /// </summary>
        [Inject]
        public IMessageHandler MessageHandler { get; set; }

        [Inject]
        public BonusCoinsClaimResponseSignal BonusCoinsClaimResponseSignal { get; set; }

        [Inject]
        public RewardMobileMigrationSignal RewardMobileMigrationSignal { get; set; }

        [Inject]
        public WarmupBonusCollectedSignal WarmupBonusCollectedSignal { get; set; }

        [Inject]
        public GetRetentionBonusSignal GetRetentionBonusSignal { get; set; }

        /// <summary>
        /// Maps four message IDs to the signals that dispatch their reply payloads. Calling this
        /// twice registers the same pairs again.
        /// </summary>
        public void InitHandlers(GamestateService gamestateService)
        {
            gamestateService.AddMessageHandler(LogicMessage.COLLECT_COINS_BONUS, BonusCoinsClaimResponseSignal);
            gamestateService.AddMessageHandler(LogicMessage.REWARD_MOBILE_MIGRATION, RewardMobileMigrationSignal);
            gamestateService.AddMessageHandler(LogicMessage.COLLECT_WARMUP_BONUS, WarmupBonusCollectedSignal);
            gamestateService.AddMessageHandler(LogicMessage.GET_RETENTION_BONUS, GetRetentionBonusSignal);
        }

        public void ClaimCoins()
        {
            MessageHandler.SendMessage(LogicMessage.COLLECT_COINS_BONUS, string.Empty);
        }

        public void ClaimMobileMigrationReward()
        {
            MessageHandler.SendMessage(LogicMessage.REWARD_MOBILE_MIGRATION, string.Empty);
        }

        public void ClaimWarmupBonus()
        {
            MessageHandler.SendMessage(LogicMessage.COLLECT_WARMUP_BONUS, string.Empty);
        }

        /// <summary>
        /// Its reply arrives through GetRetentionBonusSignal, which is registered above.
        /// </summary>
        public void GetRetentionBonus()
        {
            MessageHandler.SendMessage(LogicMessage.GET_RETENTION_BONUS, string.Empty);
        }

        /// <summary>
        /// Unlike the other four messages, COLLECT_RETENTION_BONUS gets no reply signal in
        /// InitHandlers.
        /// </summary>
        public void ClaimRetentionBonus()
        {
            MessageHandler.SendMessage(LogicMessage.COLLECT_RETENTION_BONUS, string.Empty);
        }
    }
}
