/*
 * Contract with a write-only Model property that accepts a PlayerInformationModel.
 */
namespace Assets.Scripts.Billiards.Modules.Table.Multiplayer.PlayerAvatar.PlayerInformation
{
    public interface ISetPlayerModel
    {
        PlayerInformationModel Model { set; }
    }
}
