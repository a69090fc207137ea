/*
 * Reports the player's tournament progress to analytics once, when the cup results screen starts.
 */
namespace Assets.Scripts.Billiards.Modules.Lobby.Cup.Controllers
{
    using DG.Tweening;
    using UnityEngine;
    using Assets.Scripts.Common.Helpers;
    using UnityEngine.UI;
    using Assets.Scripts.Billiards.Modules.Cup;
    using strange.extensions.context.impl;
    using Assets.Scripts.Billiards.Modules.Lobby.Cup.View;
    using Assets.Scripts.Billiards.App.Signals;
    using strange.extensions.mediation.impl;
    using Assets.Scripts.Billiards.Modules.Lobby.Cup.Data;
    using Assets.Scripts.Billiards.Modules.Table.Model;
    using Assets.Scripts.Billiards.App.Analytics.Signals;
    using Assets.Scripts.Billiards.App.Analytics.Helper;
    using Assets.Scripts.Billiards.App.Models;

    public class CupResultsScreenController : StrangeBehaviour
    {
        [Inject] public GameResultsModel GameResultsModel { get; set; }
        [Inject] public TableConnectionModel TableConnectionModel { get; set; }
        [Inject] public TournamentProgressSignal TournamentProgressSignal { get; set; }

        protected override void Start()
        {
            base.Start();
            SendAnalyticsEvent();
        }

        private void SendAnalyticsEvent()
        {
            // A win is reported as WIN_MY and anything else as LOSE_LOSER. The outcome is read
            // from the injected game results model, which must already hold this game's result
            // when Start runs.
            TournamentProgressSignal.Dispatch(GameResultsModel.PlayerResultsModel.IsWinner ? TournamentProgress.WIN_MY : TournamentProgress.LOSE_LOSER);
        }
    }
}
