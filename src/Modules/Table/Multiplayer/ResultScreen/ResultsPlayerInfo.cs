/*
 * Fills one player's header on the result screen from the models that ResultsIsPlayerBehaviour
 * passes to Init: winner highlight, nickname, avatar, country flag and concede marker.
 */
namespace Assets.Scripts.Billiards.Modules.Table.Multiplayer.ResultScreen
{
using Assets.Scripts.Billiards.App.Components;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.Multiplayer.PlayerAvatar.PlayerInformation;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;

public class ResultsPlayerInfo : StrangeBehaviour, IPlayerResults
{
    [SerializeField]
    private GameObject Highlight;

    [SerializeField]
    private VocabularyTextSetter PlayerName;

    [SerializeField]
    private AvatarRawImage PlayerAvatar;

    [SerializeField]
    private FlagImageController Flag;

    [SerializeField]
    private Image ConcedeFlag;
    
    private PlayerInformationModel playerInformationModel;

    private PlayerGameResultsModel resultsModel;

    public void Init(bool IsPlayer, PlayerGameResultsModel resultsModel, PlayerInformationModel playerInformationModel)
    {
        this.playerInformationModel = playerInformationModel;
        this.resultsModel = resultsModel;

        this.Highlight.SetActive(this.resultsModel.IsWinner);
        // The nickname goes into the IDS field of the vocabulary setter as is.
        this.PlayerName.IDS = playerInformationModel.Nickname.Value;

        this.InitPlayerAvatar();
        this.InitConcedeFlag();
    }

    private void InitPlayerAvatar()
    {
        this.PlayerAvatar.SetCenterTexture(this.playerInformationModel.Avatar.Value);
        // Country is cast to string for the flag lookup.
        this.Flag.SetFlag((string)this.playerInformationModel.Country);
    }

    private void InitConcedeFlag()
    {
        // The concede marker is shown only when this side conceded and is hidden otherwise, so the
        // panel never keeps a stale marker.
        this.ConcedeFlag.gameObject.SetActive(this.resultsModel.PlayerConceded);
    }
}
}
