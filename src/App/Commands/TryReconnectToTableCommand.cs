/*
 * Rejoins a match the player left. It loads the opponent's profile; when the profile arrives, it
 * sets the current game, the real game type and the stake from the reconnect data. It then fills
 * the table connection model and fires CONNECT_TO_TABLE.
 */
using Assets.Scripts.Billiards.App.Helpers;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Services.Player;
using Assets.Scripts.Billiards.Modules.PlayerProfile;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.App.Commands
{
    // The match the player left is joined again, with the opponent as his profile gives him (as OnChallengeMessageCommand does)
    public class TryReconnectToTableCommand : Command
    {
        [Inject]
        public ReconnectToTableVO Data { get; set; }

        [Inject]
        public AppStateModel AppStateModel { get; set; }

        [Inject]
        public TableConnectionModel TableConnectionModel { get; set; }

        [Inject]
        public ConfigModel ConfigModel { get; set; }

        [Inject]
        public AvatarCacheModel AvatarCacheModel { get; set; }

        [Inject]
        public LoadedPlayerProfileSignal LoadedPlayerProfileSignal { get; set; }

        [Inject]
        public IPlayerService PlayerService { get; set; }

        public override void Execute()
        {
            // The listener is added before the load call, so it is in place however soon the
            // profile signal fires.
            LoadedPlayerProfileSignal.AddListener(OnOpponentProfileLoaded);
            PlayerService.LoadPlayerProfile(Data.OpponentId);
            // Retain keeps the command alive until the profile arrives, and Release at the end of
            // the handler frees it.
            Retain();
        }

        private void OnOpponentProfileLoaded(PlayerProfileModel opponent)
        {
            // The listener is removed first, so this command handles one profile only.
            LoadedPlayerProfileSignal.RemoveListener(OnOpponentProfileLoaded);
            AppStateModel.CurrentGame = Data.GameType;
            // The helper derives the real game type, which is then reused for the table model
            // below.
            AppStateModel.RealGameType = GameTypesHelper.ConvertToRealGameType(Data.GameType);
            AppStateModel.CurrentStake = Data.TableId;

            TableConnectionModel.OpponentUserID = Data.OpponentId;
            TableConnectionModel.Location = Data.LocationId;
            TableConnectionModel.GameType = AppStateModel.RealGameType;
            TableConnectionModel.TableConfig = ConfigModel.TableConfigs[Data.GameType].TableConfigs[Data.TableId];
            TableConnectionModel.OpponentAvatarTexture = AvatarCacheModel.GetAvatar(Data.OpponentId);
            // The opponent's XP comes from their statistics for this game, so the loaded profile
            // must hold an entry for that game.
            TableConnectionModel.OpponentXp = opponent.gamesStatistics[Data.GameType].Xp;
            TableConnectionModel.OpponentCountry = opponent.Country;
            TableConnectionModel.OpponentNick = opponent.Nick;
            // Set to true, unlike the fresh-match path, marking this connection as a rejoin.
            TableConnectionModel.Reconnect = true;
            TableConnectionModel.MatchType = Data.MatchType;

            AppStateModel.FSM.ChangeState(AppTransitions.CONNECT_TO_TABLE);
            Release();
        }
    }
}
