/*
 * Chooses, by the serialized isPlayer flag, either the player's or the opponent's results and
 * avatar models, then hands that pair to the IPlayerResults components under this object.
 */
namespace Assets.Scripts.Billiards.Modules.Table.Multiplayer.ResultScreen
{
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.Multiplayer.PlayerAvatar.PlayerInformation;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

public class ResultsIsPlayerBehaviour : StrangeBehaviour
{
    /// <summary>
    /// Set per instance in the scene: true makes the panel use the player models, false the
    /// opponent models.
    /// </summary>
    [SerializeField]
    private bool isPlayer;

    private PlayerGameResultsModel resultsModel;

    private PlayerInformationModel playerInformationModel;

    [Inject]
    public GameResultsModel GameResultsModel { get; set; }

    [Inject("PlayerAvatarModel")]
    public PlayerInformationModel PlayerAvatarModel { get; set; }

    [Inject("OpponentAvatarModel")]
    public PlayerInformationModel OpponentAvatarModel { get; set; }

    protected override void Start()
    {
        base.Start();

        if (this.isPlayer)
        {
            this.resultsModel = this.GameResultsModel.PlayerResultsModel;
            this.playerInformationModel = this.PlayerAvatarModel;
        }
        else
        {
            this.resultsModel = this.GameResultsModel.OpponentResultsModel;
            this.playerInformationModel = this.OpponentAvatarModel;
        }

        // GetComponentsInChildren includes this GameObject and only active children, so inactive
        // result widgets get no Init call.
        IPlayerResults[] childs = this.GetComponentsInChildren<IPlayerResults>();
        
        for (int i = 0, count = childs.Length; i < count; ++i)
        {
            // Init is called from this Start, so the child widgets have no models before it runs.
            childs[i].Init(this.isPlayer, this.resultsModel, this.playerInformationModel);
        }
    }
}
}
