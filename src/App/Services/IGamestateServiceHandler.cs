/*
 * Implemented by services that register their reply signals with GamestateService through
 * InitHandlers.
 */
namespace Assets.Scripts.Billiards.App.Services
{
    public interface IGamestateServiceHandler
    {
        void InitHandlers(GamestateService gamestateService);
    }
}
