/*
 * Contract with one Init call taking a flag, a PlayerGameResultsModel and a
 * PlayerInformationModel, returning nothing.
 */
using Assets.Scripts.Billiards.Modules.Table.Model;

namespace Assets.Scripts.Billiards.Modules.Table.Multiplayer.PlayerAvatar.PlayerInformation
{
    public interface IPlayerResults
    {
        void Init(bool isPlayer, PlayerGameResultsModel resultsModel, PlayerInformationModel playerInformationModel);
    }
}
