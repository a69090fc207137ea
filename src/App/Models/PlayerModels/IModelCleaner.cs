/*
 * Models implementing this can reset their own data on request.
 */
namespace Assets.Scripts.Billiards.App.Models.PlayerModels
{
    public interface IModelCleaner
    {
        void CleanUpModel();
    }
}
