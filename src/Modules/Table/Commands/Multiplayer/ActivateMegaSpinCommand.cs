/*
 * Requests the megaspin power-up. The flag object is added to the power-up model's queue, and one
 * trick item is spent through the item service.
 */
using Assets.Scripts.Billiards.App.Services.Item;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.Services;
using Gamedesire.SGS;
using strange.extensions.command.impl;
using System;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.Commands.Multiplayer
{
    public class ActivateMegaSpinCommand : Command
    {

        [Inject]
        public PowerUpModel PowerUpModel { get; set; }
        [Inject]
        public IItemService ItemService { get; set; }

        public override void Execute()
        {
            // Guards against double spending: nothing happens if the flag is already true or this
            // same flag object is already in the queue.
            if (!PowerUpModel.MegaspinActive.Value && !PowerUpModel.QueuedPowerUps.Contains(PowerUpModel.MegaspinActive))
            {
                PowerUpModel.QueuedPowerUps.Add(PowerUpModel.MegaspinActive);
                ItemService.UseTrick();
            }
        }

    }
}
