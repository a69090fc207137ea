/*
 * Holds the shared cup progress: next location and opponent, current round, bracket status and the
 * back-navigation flags.
 */
namespace Assets.Scripts.Billiards.Modules.Cup
{
    using System;
    using Assets.Scripts.Billiards.Modules.Lobby.Cup.Data;
    using UnityEngine;

    public class CupModel
    {
        public string nextLocationID;
        public int nextOpponentID;
        public int round;
        public PlayersStatusInCup PlayersStatus = new PlayersStatusInCup();
        public bool mainPlayerStillInPlay;
        public bool canGoBack;

        public void Clear()
        {
            PlayersStatus.Cups.Clear();
            PlayersStatus.Players.Clear();
            PlayersStatus.Winners.Clear();

            nextLocationID = String.Empty;
            // -1 marks no opponent and no round. The PlayersStatus lists above are emptied rather
            // than replaced, so the same instance stays in use.
            nextOpponentID = round = -1;
            mainPlayerStillInPlay = false;
            canGoBack = false;
        }
    }
}
