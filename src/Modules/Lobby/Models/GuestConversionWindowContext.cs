/*
 * The two moments at which ConvertGuestWindowModel may prompt a guest.
 */
namespace Assets.Scripts.Billiards.Modules.Lobby.Models
{
    public enum GuestConversionWindowContext
    {
        AFTER_BUY,
        AFTER_GAMES
    }
}
