/*
 * Contract for item actions: selecting a cue, using a trick, and scratch card requests.
 */
namespace Assets.Scripts.Billiards.App.Services.Item
{
    public interface IItemService
    {
        void SelectCue(string id);
        void UseTrick();
        void GetScratchCard();
        void RequestScratchcardCharged();
        void RequestScratchcardAward();
    }
}
