/*
 * The side of a card that CardContentManager places content on.
 */
namespace Assets.Scripts.Billiards.Modules.Lobby.Card
{
    public enum CardFace
    {
        FRONT,
        BACK
    }
}
