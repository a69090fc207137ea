/*
 * Plain field set of extra player flags and a first-match prize amount.
 */
namespace Assets.Scripts.Billiards.App.Models.PlayerModels
{
    public class ExtrasModel
    {
        public bool MobileMigrationRewarded;
        public bool ShouldShowWarmupBonus;
        public int FirstMatchPrize;
    }
}
