/*
 * A contract with one call that takes no arguments and returns nothing.
 */
namespace Assets.Scripts.Billiards.Modules.Rankings.Services
{
    public interface IRankingsService
    {
        void GetRankings();
    }
}
