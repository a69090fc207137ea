/*
 * Copies the found opponent, and the table config for the current game and stake, into the table
 * connection model. It then fires CONNECT_TO_TABLE so the table opens with that data.
 */
using Assets.Scripts.Billiards.App.Analytics.Helper;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.Modules.Lobby.Matching;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.App.Commands
{
    // The server found an opponent: the table to join, as OnChallengeMessageCommand prepares it for a friend's match
    public class OnFindGameSuccessCommand : Command
    {
        [Inject]
        public FindGameSuccessData Data { get; set; }

        [Inject]
        public AppStateModel AppStateModel { get; set; }

        [Inject]
        public TableConnectionModel TableConnectionModel { get; set; }

        [Inject]
        public ConfigModel ConfigModel { get; set; }

        [Inject]
        public AvatarCacheModel AvatarCacheModel { get; set; }

        public override void Execute()
        {
            TableConnectionModel.OpponentUserID = Data.UserID;
            TableConnectionModel.Location = Data.Location;
            TableConnectionModel.GameType = AppStateModel.RealGameType;
            // Reads TableConfigs, not CupConfigs, keyed first by the current game and then by the
            // stake id; both must already be parsed into the config model.
            TableConnectionModel.TableConfig = ConfigModel.TableConfigs[AppStateModel.CurrentGame.Value].TableConfigs[AppStateModel.CurrentStake];
            TableConnectionModel.OpponentAvatarTexture = AvatarCacheModel.GetAvatar(Data.UserID);
            TableConnectionModel.OpponentXp = Data.Xp;
            TableConnectionModel.OpponentCountry = Data.Country;
            TableConnectionModel.OpponentNick = Data.Nickname;
            // Reconnect set to false marks a fresh match; TryReconnectToTableCommand sets it to
            // true instead.
            TableConnectionModel.Reconnect = false;
            TableConnectionModel.MatchType = MatchTypes.Regular;

            // The transition comes last, so every field is set before anything that reacts to the
            // transition reads the model.
            AppStateModel.FSM.ChangeState(AppTransitions.CONNECT_TO_TABLE);
        }
    }
}
