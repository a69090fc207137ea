/*
 * Wires table sounds to table signals by adding listeners; they stay attached after Execute
 * returns and play whenever their signals fire. Ball collisions pick a sound by collision type, a
 * shot plays the strike sound scaled by the cue force and stops the low-time sound, each power-up
 * selection plays the same activation sound, and table start plays the game-start sound.
 */
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.Signals;
using Assets.Scripts.Billiards.Modules.Table.SignalsData;
using strange.extensions.command.impl;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.Commands.Shared
{
    public class MapSharedTableSoundsCommand : Command
    {
        public MapSharedTableSoundsCommand() { }
        
        [Inject]
        public CueModel CueModel { get; set; }

        [Inject]
        public PhysicsEngine PhysicsEngine { get; set; }

        [Inject]
        public App.SoundSystem SoundSystem { get; set; }
        [Inject]
        public BallColidedSignal BallColidedSignal { get; set; }
        [Inject]
        public AfterShootSignal AfterShootSignal { get; set; }
        [Inject]
        public LaserSightSelected LaserSightSelected { get; set; }
        [Inject]
        public PowerShotSelected PowerShotSelected { get; set; }
        [Inject]
        public MegaSpinSelected MegaSpinSelected { get; set; }
        [Inject]
        public TableStartSignal TableStartSignal { get; set; }

        public override void Execute()
        {
            // Collision types other than Ball, Band and Pocket fall through the switch and play
            // nothing.
            BallColidedSignal.AddListener((collisionData) =>
            {
                switch (collisionData.CollisionType)
                {
                    case CollisionTypes.Ball:
                        SoundSystem.PlayHitBallSound(collisionData.Ball);
                        break;
                    case CollisionTypes.Band:
                        SoundSystem.PlayHitBandSound(collisionData.Ball);
                        break;
                    case CollisionTypes.Pocket:
                        SoundSystem.PlayBallSunkSound(collisionData.Ball);
                        break;
                }
            });

            AfterShootSignal.AddListener(() =>
            {
                // The first ball of the physics engine and CueModel.Force are read when the signal
                // fires, not when the listener is added, so the sound uses the force value current
                // at that moment.
                SoundSystem.PlayStrikeCueSound(PhysicsEngine.Balls[0], (float) CueModel.Force);
                SoundSystem.StopLowTimeSound();
            });

            // Laser sight, power shot and mega spin all share the power_activate sound.
            LaserSightSelected.AddListener(() =>
            {
                SoundSystem.PlaySound("power_activate");
            });

            PowerShotSelected.AddListener(() =>
            {
                SoundSystem.PlaySound("power_activate");
            });

            MegaSpinSelected.AddListener(() =>
            {
                SoundSystem.PlaySound("power_activate");
            });

            TableStartSignal.AddListener(() =>
            {
                SoundSystem.PlaySound("game_start");
            });
        }
    }
}
