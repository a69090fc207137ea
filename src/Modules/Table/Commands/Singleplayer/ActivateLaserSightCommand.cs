/*
 * Turns the laser sight power-up on by setting its flag in PowerUpModel; AfterShootCommand clears
 * it again after the shot.
 */
using Assets.Scripts.Billiards.Modules.Table.Model;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.Modules.Table.Commands.Singleplayer
{
    public class ActivateLaserSightCommand : Command
    {
        public ActivateLaserSightCommand() { }

        [Inject]
        public PowerUpModel PowerUpModel { get; set; }

        public override void Execute()
        {
            PowerUpModel.LaserSightActive.Value = true;
        }
    }
}
