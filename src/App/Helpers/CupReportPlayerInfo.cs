/*
 * Pair of a player id and a side for a cup report.
 */
namespace Assets.Scripts.Billiards.App.Helpers
{
    public class CupReportPlayerInfo
    {
        public int PlayerID;
        public int PlayerSide;
    }
}
