/*
 * Maps a rematch status string, received as injected data, to one of three signals: opponent left,
 * opponent wants rematch, or rematch succeeded. Matching is exact and case-sensitive, and any
 * other string, including an empty one, dispatches nothing.
 */
using Assets.Scripts.Billiards.Modules.Table.Signals;
using strange.extensions.command.impl;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.Commands.Multiplayer
{
    public class CheckRematchStatusCommand : Command
    {
        /// <summary>
        /// These literals must match the incoming status text character for character, since the
        /// switch compares whole strings.
        /// </summary>
        private const string STATUS_OPPONENT_LEFT = "Opponent has left table";
        private const string STATUS_OPPONENT_REQUESTED_REMATCH = "Opponent wants rematch";
        private const string STATUS_REMATCH_SUCCEDED = "Success";
        private static Dictionary<string, int> statusMap;

        [Inject]
        public string rematchStatus { get; set; }

        [Inject]
        public OpponentLeftTableSignal opponentLeftSignal { get; set; }
        [Inject]
        public OpponentRequestedRematchSignal opponentRequestedRematchSignal { get; set; }
        [Inject]
        public RematchSuccededSignal rematchSuccededSignal { get; set; }
        public override void Execute()
        {
            switch (rematchStatus)
            {
                case STATUS_OPPONENT_LEFT:
                    opponentLeftSignal.Dispatch();
                    break;
                case STATUS_OPPONENT_REQUESTED_REMATCH:
                    opponentRequestedRematchSignal.Dispatch();
                    break;
                case STATUS_REMATCH_SUCCEDED:
                    rematchSuccededSignal.Dispatch();
                    break;
                default:
                    break;
            }

        }
    }
}
