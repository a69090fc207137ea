/*
 * Builds the multiplayer table scene. The physics engine is set up for the connection's game type
 * and table description, and the table prefab is loaded from Resources. The command copies config
 * and the ranked flag into TableModel and instantiates the prefab under the existing
 * TableContextView. It then injects and spawns sub-prefabs, binds instances and turns off the
 * scene-transition cameras. The start and first-turn signals go out one tick later. If the prefab
 * fails to load, physics is still initialized but nothing else happens.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.Modules.Table.Context;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.Signals;
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using Gamedesire.SGS;
using strange.extensions.command.impl;
using strange.extensions.injector.api;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.Commands.Multiplayer
{
    internal class CreateMultiplayerTableCommand : Command
    {
        [Inject]
        public string tableDescription { get; set; }
        [Inject]
        public PhysicsEngine PhysicsEngine { get; set; }
        [Inject]
        public AppStateModel AppStateModel { get; set; }
        [Inject]
        public IInjector Injector { get; set; }
        [Inject]
        public TableStartSignal TableStartSignal { get; set; }
        [Inject]
        public StartTurnSignal ChangePlayerTurnSignal { get; set; }
        [Inject]
        public TableModel TableModel { get; set; }
        [Inject]
        public TableConnectionModel TableConnectionModel { get; set; }

        public override void Execute()
        {
            PhysicsEngine.InitGameMode(TableConnectionModel.GameType, tableDescription);
            var inGameTablePrefab = Resources.Load<GameObject>(GetPrefabPath());

            // Unity's implicit bool conversion is false when Resources.Load finds nothing.
            if (inGameTablePrefab) {
                TableModel.TableConfig.Value = TableConnectionModel.TableConfig;
                TableModel.IsRankedGame = TableConnectionModel.IsRankedGame;
                // Needs a TableContextView in the loaded scene; if none exists, reading gameObject
                // throws.
                var tableContext = Object.FindObjectOfType<TableContextView>().gameObject;
                var inGameTableObj = Object.Instantiate(inGameTablePrefab);

                inGameTableObj.transform.parent = tableContext.transform;

                GameObjectHelper.InjectAndSpawnSubPrefabs(inGameTableObj, Injector);

                // Set after parenting because assigning transform.parent keeps the world position;
                // this places the table at the context's origin.
                inGameTableObj.transform.localPosition = new Vector3(0, 0, 0);

                GameObjectHelper.BindInstances(inGameTableObj);

                inGameTableObj.GetComponentInChildren<App.SceneAnimationManager.AnimationBetweenScene>().DisableCameras();

                // The zero-delay call fires the signals after this command returns rather than
                // during instantiation; true ignores Time.timeScale.
                DOVirtual.DelayedCall(0, () =>
                {
                    TableStartSignal.Dispatch();
                    // The first turn uses the PlayerTurnID already held in TableModel, cast to int
                    // for the signal.
                    ChangePlayerTurnSignal.Dispatch((int)TableModel.PlayerTurnID);
                }, true);
            }
        }

        private string GetPrefabPath()
        {
            return "Prefabs/Table/Multiplayer/MultiplayerTableScene";
        }

    }
}
