/*
 * Sets up a single-player training table when Apply runs. The physics engine enters training mode
 * for the connected game type, its ball layout is stored as the table's starting balls, and then
 * the table start is signalled.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.Signals;
using Assets.Scripts.Billiards.Modules.Table.Views;
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using UnityEngine;

public class InitializerSingelPlayer : MonoBehaviour, IBeforSpawner
{
    [Inject]
    public PhysicsEngine PhysicsEngine { get; set; }

    [Inject]
    public TableStartSignal TableStartSignal { get; set; }

    [Inject]
    public TableConnectionModel TableConnectionModel { get; set; }

    [Inject]
    public TableModel TableModel { get; set; }

    public void Apply()
    {
        PhysicsEngine.InitTrainingMode(TableConnectionModel.GameType);
        TableModel.StartingBalls = new JSON(PhysicsEngine.GetBallPositions())["balls"];
        // A zero delay defers the dispatch to DOTween's update instead of running it inline. The
        // true argument makes the delay ignore time scale.
        DOVirtual.DelayedCall(0, () => TableStartSignal.Dispatch(), true);
    }
}
