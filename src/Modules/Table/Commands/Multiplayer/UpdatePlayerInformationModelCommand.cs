/*
 * Applies the XP gained in a finished game to both avatar models and recomputes their levels from
 * the XP table of the current game type. The injected JSON must carry numeric xp_gained and
 * xp_gained_opponent fields. Only the player's own level change is checked, and a level-up signal
 * fires with the number of levels gained.
 */
using Assets.Scripts.Billiards.App.Analytics.Signals;
using Assets.Scripts.Billiards.App.Helpers;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.Modules.Table.Multiplayer.PlayerAvatar.PlayerInformation;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.Modules.Table.Commands.Multiplayer
{
    public class UpdatePlayerInformationModelCommand : Command
    {
        [Inject("PlayerAvatarModel")]
        public PlayerInformationModel PlayerAvatarModel { get; set; }
        [Inject("OpponentAvatarModel")]
        public PlayerInformationModel OpponentAvatarModel { get; set; }
        [Inject]
        public ConfigModel ConfigModel { get; set; }
        [Inject]
        public AppStateModel AppStateModel { get; set; }

        [Inject]
        public PlayerLevelUpSignal PlayerLevelUpSignal { get; set; }

        [Inject]
        public JSON Data { get; set; }

        public UpdatePlayerInformationModelCommand() { }

        public override void Execute()
        {
            UpdateModels(Data);
        }

        private void UpdateModels(JSON data)
        {
            var xpGainedPlayer = (int)data["xp_gained"].n;
            var xpGainedOpponent = (int)data["xp_gained_opponent"].n;

            PlayerAvatarModel.Xp.Value += xpGainedPlayer;
            OpponentAvatarModel.Xp.Value += xpGainedOpponent;

            // Read before the level is recomputed, so the difference below counts the levels
            // crossed by this game alone.
            var previousLevel = PlayerAvatarModel.Level.Value;

            PlayerAvatarModel.Level.Value = LevelHelper.CalculateLevel(
                PlayerAvatarModel.Xp.Value,
                ConfigModel.TableXPRequired[AppStateModel.CurrentGame.Value]);
            OpponentAvatarModel.Level.Value = LevelHelper.CalculateLevel(
                OpponentAvatarModel.Xp.Value,
                ConfigModel.TableXPRequired[AppStateModel.CurrentGame.Value]);

            // Example: previous level 3 and XP now past the level-5 threshold give 5 - 3 = 2, so
            // one dispatch carries 2; a difference of zero or less sends nothing.
            int levelUpsCount = PlayerAvatarModel.Level.Value - previousLevel;
            if (levelUpsCount > 0)
            {    
                PlayerLevelUpSignal.Dispatch(levelUpsCount);
            }
        }
    }
}
