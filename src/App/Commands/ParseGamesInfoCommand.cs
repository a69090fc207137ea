/*
 * Updates the per-table player counts in the games-info model from a JSON message string. For each
 * known game the table counts are replaced wholesale, and for three of those games the tournament
 * counts are replaced as well.
 */
using System.Collections.Generic;
using strange.extensions.command.impl;
using Assets.Scripts.Billiards.App.Models;

namespace Assets.Scripts.Billiards.App.Commands
{
    public class ParseGamesInfoCommand : Command
    {
        [Inject]
        public string MessageParams { get; set; }

        [Inject]
        public GamesInfoModel GamesInfoModel { get; set; }

        public override void Execute()
        {
            // Maps each game type to the model's own dictionaries, so ParsePlayers writes straight
            // into the model.
            var players = new Dictionary<GameTypes, Dictionary<int, int>>
            {
                { GameTypes.Billiard8, GamesInfoModel.eightBallPlayers },
                { GameTypes.Billiard9, GamesInfoModel.nineBallPlayers },
                { GameTypes.Billiard8UK, GamesInfoModel.blackBallPlayers },
                { GameTypes.Snooker, GamesInfoModel.snookerPlayers }
            };
            // Billiard9 has no entry here, so its tournaments field is never read.
            var tournamentPlayers = new Dictionary<GameTypes, Dictionary<int, int>>
            {
                { GameTypes.Billiard8, GamesInfoModel.eightBallTournamentPlayers },
                { GameTypes.Billiard8UK, GamesInfoModel.blackBallTournamentPlayers },
                { GameTypes.Snooker, GamesInfoModel.snookerTournametPlayers }
            };
            foreach (JSON game in new JSON(MessageParams)["games"].list)
            {
                GameTypes gameType = game.GetField("game_id").str.GetGameTypeEnum();
                // A game id missing from the table map is skipped, and its counts stay untouched.
                if (!players.ContainsKey(gameType))
                {
                    continue;
                }
                ParsePlayers(players[gameType], game.GetField("tables"));
                if (tournamentPlayers.ContainsKey(gameType))
                {
                    ParsePlayers(tournamentPlayers[gameType], game.GetField("tournaments"));
                }
            }
        }

        private void ParsePlayers(Dictionary<int, int> playersDictionary, JSON tables)
        {
            // The dictionary is cleared first, so a table missing from the message drops out
            // instead of keeping an old count. For example, ids 1 and 2 followed by a message with
            // only id 2 leaves just id 2.
            playersDictionary.Clear();
            foreach (JSON table in tables.list)
            {
                playersDictionary[(int)table.GetField("id").n] = (int)table.GetField("players").n;
            }
        }
    }
}
