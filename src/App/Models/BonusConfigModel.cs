/*
 * Plain holder for bonus settings: coin and scratchcard delays, the coin bonus amount and a
 * migration gold prize.
 */
namespace Assets.Scripts.Billiards.App.Models
{
    public class BonusConfigModel
    {
        public long CoinsBonusDelay { get; set; }
        public int CoinsBonusAmount { get; set; }
        public long ScratchcardsBonusDelay { get; set; }
        public int MobileMigrationGoldPrize { get; set; }
    }
}
