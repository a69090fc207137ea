/*
 * Responds to a ball-position update by dispatching the reset signal; it takes no data and does
 * nothing else.
 */
using Assets.Scripts.Billiards.Modules.Table.Services;
using Assets.Scripts.Billiards.Modules.Table.Signals;
using Gamedesire.SGS.Api;
using strange.extensions.command.impl;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.Commands.Multiplayer
{
    public class AfterBallsPositionUpdateCommand : Command
    {

        [Inject]
        public ResetSignal Reset { get; set; }
        public override void Execute()
        {
          Reset.Dispatch();
        }
    }
}
