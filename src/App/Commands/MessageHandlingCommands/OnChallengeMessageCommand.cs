/*
 * Starts a friend challenge from a server message and fills the table connection model once the
 * opponent's profile arrives. Execute stores the game type and stake in the app state, subscribes
 * to the profile-loaded signal, moves the app state machine to friend matching and requests the
 * opponent's profile, then retains the command. When the profile arrives, UpdatePlayerProfileModel
 * unsubscribes, builds the opponent data and passes it to PrepareTableConnection. It then closes
 * all windows and releases the command. The userID and location fields carry values from Execute
 * to the callback.
 */
using Assets.Scripts.Billiards.App.Analytics.Helper;
using Assets.Scripts.Billiards.App.Helpers;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.Services.Player;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.Modules.Lobby.Matching;
using Assets.Scripts.Billiards.Modules.PlayerProfile;
using strange.extensions.command.impl;
using UnityEngine;

namespace Assets.Scripts.Billiards.App.Commands.MessageHandlingCommands
{
    public class OnChallengeMessageCommand : Command
    {
        [Inject]
        public string MessageParams { get; set; }

        [Inject]
        public AppStateModel AppStateModel { get; set; }

        [Inject]
        public TableConnectionModel TableConnectionModel { get; set; }

        [Inject]
        public ConfigModel ConfigModel { get; set; }

        [Inject]
        public CloseAllWindowsSignal CloseAllWindowsSignal { get; set; }

        [Inject]
        public PlayerFriendsModel PlayerFriendsModel { get; set; }

        [Inject]
        public AvatarCacheModel AvatarCacheModel { get; set; }

        [Inject]
        public LoadedPlayerProfileSignal LoadedPlayerProfileSignal { get; set; }

        [Inject]
        public IPlayerService PlayerService { get; set; }

        /// <summary>
        /// Set in Execute and read later in UpdatePlayerProfileModel, which runs after the profile
        /// loads.
        /// </summary>
        private int userID;
        private string location;

        public override void Execute()
        {
            var data = new JSON(MessageParams);

            // The JSON number is cast to int, so a fractional value is truncated.
            userID  = (int)data["opponent_id"].n;         
            location = data["location_id"].str;

            GameTypes game = GameTypesHelper.GetTypeEnum(data["game_id"].str);
            int tableId = (int)data["table_id"].n;    

            AppStateModel.CurrentGame = game;
            AppStateModel.RealGameType = GameTypesHelper.ConvertToRealGameType(game);
            // The table id is stored as the stake and later used as the index into the table
            // configs of the current game.
            AppStateModel.CurrentStake = tableId;

            // Subscribed before the profile request so that a synchronous reply is not missed.
            LoadedPlayerProfileSignal.AddListener(UpdatePlayerProfileModel);

            AppStateModel.FSM.ChangeState(AppTransitions.PROCEED_TO_MATCHING_FRIENDS);

            PlayerService.LoadPlayerProfile(userID);

            // Keeps the command alive after Execute returns; the matching Release is at the end of
            // UpdatePlayerProfileModel.
            Retain();
        }

        private void UpdatePlayerProfileModel(PlayerProfileModel model)
        {
            // Unsubscribes first so that later profile loads do not run this handler again for a
            // finished command.
            LoadedPlayerProfileSignal.RemoveListener(UpdatePlayerProfileModel);

            FriendSocialModel opponent;

            // If the opponent is not among the playing friends, a placeholder with a fixed
            // nickname and country and no avatar is used instead.
            if (PlayerFriendsModel.PlayingFriends.ContainsKey(userID))
                opponent = PlayerFriendsModel.PlayingFriends[userID];
            else
                opponent = new FriendSocialModel
            {
                ID = userID,
                Nickname = "Unknown Player",
                Country = "PL",
                AvatarURL = string.Empty,
                AvatarTexture = null,
            };

            var opponentGameStats = model.gamesStatistics;

            var data = new FindGameSuccessData
            {
                UserID = userID,
                ImgUrl = opponent.AvatarURL,
                Location = location,
                Nickname = opponent.Nickname,
                Xp = opponentGameStats[AppStateModel.CurrentGame.Value].Xp,
                Country = opponent.Country,
            };

            PrepareTableConnection(data);
            // Windows are closed only after the table connection model is fully filled.
            CloseAllWindowsSignal.Dispatch();

            Release();
        }

        private void PrepareTableConnection(FindGameSuccessData data)
        {
            // The texture is taken from the avatar cache by user id, not from the friend model, so
            // the placeholder's null texture is never used here.
            Texture opponentTexture = AvatarCacheModel.GetAvatar(data.UserID);


            TableConnectionModel.OpponentUserID = data.UserID;
            TableConnectionModel.Location = data.Location;
            TableConnectionModel.GameType = AppStateModel.RealGameType;
            // Indexed by the current game and then by the stake stored in Execute.
            TableConnectionModel.TableConfig = ConfigModel.TableConfigs[AppStateModel.CurrentGame.Value].
                TableConfigs[AppStateModel.CurrentStake];
            TableConnectionModel.OpponentAvatarTexture = opponentTexture;
            TableConnectionModel.OpponentXp = data.Xp;
            TableConnectionModel.OpponentCountry = data.Country;
            TableConnectionModel.OpponentNick = data.Nickname;
            // Marks this as a fresh connection rather than a reconnect.
            TableConnectionModel.Reconnect = false;
            TableConnectionModel.MatchType = MatchTypes.Challenge;
        }
    }
}
