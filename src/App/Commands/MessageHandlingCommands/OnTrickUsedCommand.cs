/*
 * Finishes a queued power-up after the server reports that a trick was used, then passes the
 * message on for player info parsing. The first queued power-up the collection yields is marked
 * used and removed before the message is checked, so this happens even when the reply has an
 * error.
 */
using System.Linq;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.Modules.Table.Model;
using strange.extensions.command.impl;
using UnityEngine;

namespace Assets.Scripts.Billiards.App.Commands.MessageHandlingCommands
{
    public class OnTrickUsedCommand : Command
    {
        [Inject]
        public string MessageParams { get; set; }
        [Inject]
        public ParsePlayerInfoSignal ParsePlayerInfo { get; set; }
        [Inject]
        public PowerUpModel PowerUpModel { get; set; }

        public override void Execute()
        {
            if (PowerUpModel.QueuedPowerUps.Count > 0)
            {
                var usedItem = PowerUpModel.QueuedPowerUps.First();
                usedItem.Value = true;
                PowerUpModel.QueuedPowerUps.Remove(usedItem);
            }

            var data = new JSON(MessageParams);
            // The error key is checked as "Error" with a capital E.
            var hasError = data.HasField("Error");

            if (hasError)
            {
                // On error, every remaining queued power-up is dropped and the player info is not
                // parsed.
                PowerUpModel.QueuedPowerUps.Clear();

                Debug.Log("OnTrickUsed ERROR!");
                return;
            }

            ParsePlayerInfo.Dispatch(data);
        }
    }
}
