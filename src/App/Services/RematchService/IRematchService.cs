/*
 * Contract for requesting a rematch, with no parameters and no return value.
 */
namespace Assets.Scripts.Billiards.App.Services.RematchService
{
    public interface IRematchService
    {
        void Rematch();
    }
}
