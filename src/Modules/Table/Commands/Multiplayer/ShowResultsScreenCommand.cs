/*
 * Builds and shows the multiplayer results screen once a table game ends. It hides the concede
 * control, instantiates the results prefab from Resources, injects it and spawns its sub-prefabs,
 * parents it under the table connection object, and hands it to the window system. A special-offer
 * request is dispatched afterwards.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Billiards.Modules.Table.Signals;
using Assets.Scripts.Common.Helpers;
using strange.extensions.command.impl;
using strange.extensions.injector.api;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.Commands.Multiplayer
{
    public class ShowResultsScreenCommand : Command
    {
        public ShowResultsScreenCommand() { }

        [Inject]
        public ShowWindowSignal ShowWindowSignal { get; set; }
        [Inject]
        public HideConcedeSignal HideConcede { get; set; }
        [Inject]
        public AppStateModel AppStateModel { get; set; }
        [Inject]
        public IInjector Injector { get; set; }

        [Inject]
        public TableConnectionModel TableConnectionModel { get; set; }
        [Inject]
        public GetSpecialOfferSignal GetSpecialOfferSignal { get; set; }

        public override void Execute()
        {
            HideConcede.Dispatch();
            GameObject resultsScreenPrefab;
            // All three branches load the same resource path, so tournament, unranked and ranked
            // games get the same prefab.
            if (TableConnectionModel.IsTournament)
            {
                resultsScreenPrefab = GameObject.Instantiate(
                    Resources.Load<GameObject>("Prefabs/Table/Multiplayer/ResultsScreen/ResultsScreen"));
            }
            else if (!TableConnectionModel.IsRankedGame)
            {
                resultsScreenPrefab = GameObject.Instantiate(
                    Resources.Load<GameObject>("Prefabs/Table/Multiplayer/ResultsScreen/ResultsScreen"));
            }
            else
            {
                resultsScreenPrefab = GameObject.Instantiate(
                    Resources.Load<GameObject>("Prefabs/Table/Multiplayer/ResultsScreen/ResultsScreen"));
            }
            // Injection uses the context's injector and runs before the object is parented or
            // handed to the window system.
            GameObjectHelper.InjectAndSpawnSubPrefabs(resultsScreenPrefab, Injector);
            // GameObject.Find returns null when no object with this exact clone name exists, and
            // reading .transform then throws.
            resultsScreenPrefab.transform.SetParent(GameObject.Find("MultiplayerTableConnection(Clone)").transform);
            ShowWindowSignal.Dispatch(new WindowContentVO(resultsScreenPrefab, true, Window.RESULT_SCREEN, false));

            GetSpecialOfferSignal.Dispatch();
        }
    }
}
