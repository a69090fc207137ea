/*
 * Reacts to a cue purchase by asking the table service to send the player's updated profile. No
 * purchase details are read or passed along.
 */
using strange.extensions.command.impl;
using UnityEngine;
using Assets.Scripts.Common.Extensions;
using Gamedesire.SGS.Api;
using Assets.Scripts.Billiards.Modules.Popup;
using Gamedesire.SGS;
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Billiards.Modules.Table.Services;
using Assets.Scripts.Billiards.Modules.Table.Context;
namespace Assets.Scripts.Billiards.Modules.Table.Commands.Multiplayer
{
    class BuyCueCommand : Command
    {
        [Inject]
        public TableService TableService { get; set; }

        public override void Execute()
        {
            TableService.SendPlayerProfileUpdated();
        }


    }
}
