/*
 * Subscribes the player to a tournament through IPlayerService. It sends the nickname, avatar URL
 * and country from the social model, plus the current stake and the current game type in string
 * form.
 */
using Assets.Scripts.Billiards.App.Helpers;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.Services.Player;
using strange.extensions.command.impl;
using UnityEngine;

namespace Assets.Scripts.Billiards.App.Commands
{
    public class EnterCupCommand : Command
    {
        [Inject]
        public AppStateModel AppStateModel { get; set; }

        [Inject]
        public PlayerGamestateModel PlayerGamestateModel { get; set; }

        [Inject]
        public IPlayerService PlayerService { get; set; }

        public override void Execute()
        {
            // AppStateModel.CurrentStake is passed for two separate parameters, so both receive
            // the same value.
            PlayerService.SubscribeToTournament(
                PlayerGamestateModel.PlayerSocialModel.Nickname,
                PlayerGamestateModel.PlayerSocialModel.AvatarURL,
                PlayerGamestateModel.PlayerSocialModel.Country,
                AppStateModel.CurrentStake,
                AppStateModel.CurrentStake,
                GameTypesHelper.GetTypeString(AppStateModel.CurrentGame.Value));
        }
    }
}
