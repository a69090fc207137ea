/*
 * Contract for components that animate their opening and closing.
 */
namespace Assets.Scripts.Billiards.Modules.Lobby.StateAnimation
{
    public interface IStateAnimation
    {
        void Open();
        void Close();
    }
}
