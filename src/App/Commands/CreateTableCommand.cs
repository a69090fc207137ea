using Assets.Scripts.Billiards.Modules.Table.Context;
using strange.extensions.command.impl;
using strange.extensions.injector.api;
using UnityEngine;

namespace Assets.Scripts.Billiards.App.Commands
{
    // Opens the multiplayer table when the lobby reaches CONNECTING_TO_TABLE; the table's views join its context
    public class CreateTableCommand : Command
    {
        [Inject]
        public IInjector Injector { get; set; }

        public override void Execute()
        {
            Open("Prefabs/Table/Multiplayer/MultiplayerTableConnection");
        }

        // The table prefab's context view, injected, makes the table's context
        protected GameObject Open(string prefab)
        {
            var table = Object.Instantiate(Resources.Load<GameObject>(prefab)).GetComponent<TableContextView>();
            Injector.Inject(table, false);
            table.CreateContext();
            return table.gameObject;
        }
    }
}
