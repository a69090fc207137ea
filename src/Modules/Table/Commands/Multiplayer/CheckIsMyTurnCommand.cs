/*
 * Runs at each turn change. It clears all three power-up flags, restarts the turn timer for the
 * side to move and zeroes the other side's timer. Input is enabled only on the local player's
 * turn.
 */
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.Multiplayer.PlayerAvatar.PlayerInformation;
using Assets.Scripts.Billiards.Modules.Table.Services;
using Gamedesire.SGS.Api;
using strange.extensions.command.impl;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.Commands.Multiplayer
{
    public class CheckIsMyTurnCommand : Command
    {

        [Inject]
        public TableModel TableModel { get; set; }
        [Inject]
        public InputEnabledModel InputEnabledModel { get; set; }
        [Inject("PlayerAvatarModel")]
        public PlayerInformationModel PlayerAvatarModel { get; set; }
        [Inject("OpponentAvatarModel")]
        public PlayerInformationModel OpponentAvatarModel { get; set; }
        [Inject]
        public RullerModel RullerModel { get; set; }
        [Inject]
        public PowerUpModel PowerUpModel { get; set; }

        public override void Execute()
        {

            // Reset before the turn check so no power-up carries over into either player's turn.
            PowerUpModel.LaserSightActive.Value = false;
            PowerUpModel.MegaspinActive.Value = false;
            PowerUpModel.PowerShotActive.Value = false;
            if (TableModel.IsMyTurn())
            {
                UpdateTimer(PlayerAvatarModel);
                OpponentAvatarModel.TurnTimeLeft.ForcedValue = 0;
                InputEnabledModel.IsEnabled = true;
            }
            else
            {
                UpdateTimer(OpponentAvatarModel);
                PlayerAvatarModel.TurnTimeLeft.ForcedValue = 0;
                InputEnabledModel.IsEnabled = false;
            }
        }

        private void UpdateTimer(PlayerInformationModel model)
        {
            // Remaining time is the configured turn length minus the time elapsed since the move
            // started, measured on the server clock. For example, a 30000 ms turn with the server
            // 12000 ms past the move start gives 18000. The result goes negative if more time has
            // passed than the turn allows.
            long a = TableModel.TableConfig.Value.TurnMiliseconds - (TableModel.ServerCurrentTime - TableModel.LastMoveStartTime);
            model.TurnTimeLeft.ForcedValue = a;
        }

    }
}
