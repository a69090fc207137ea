/*
 * Keeps the cue ball position in step with the table service during ball placement. While it is
 * the player's turn and the ball is being dragged, Update sends the cue ball position every
 * delayTime seconds, and releasing the drag sends one final position. The delay resets to its full
 * length when dragging becomes allowed.
 */
namespace Assets.Scripts.Billiards.Modules.Table.Multiplayer
{
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.Services;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using System.Linq;

public class UpdateWhiteBallController : StrangeBehaviour
{
    [Inject]
    public TableModel TableModel { get; set; }

    [Inject]
    public TableService TableService { get; set; }

    [Inject]
    public InputEnabledModel InputEnabledModel { get; set; }
    
    [Inject]
    public StateInTable StateInTable { get; set; }
    
    [Inject]
    public DragModel DragModel { get; set; }

    [Inject]
    public PhysicsEngine PhysicsEngine { get; set; }

    public float delayTime = 0.33f;

    float delay = 0;

    protected override void Start()
    {
        base.Start();

        this.DragModel.CanDrag.ValueChanged += this.onCanDragWhiteBallChanged;
        this.DragModel.IsBallBeingDragged.ValueChanged += this.onBallBeingDraggedChanged;
    }

    protected override void OnDestroy()
    {
        this.DragModel.CanDrag.ValueChanged -= this.onCanDragWhiteBallChanged;
        this.DragModel.IsBallBeingDragged.ValueChanged -= this.onBallBeingDraggedChanged;

        base.OnDestroy();
    }

    /// <summary>
    /// Sends on release so that the final spot reaches the table service, since the periodic sends
    /// stop with the drag.
    /// </summary>
    void onBallBeingDraggedChanged()
    {
        if (!this.DragModel.IsBallBeingDragged.Value && TableModel.IsMyTurn())
        {
            this.SendWhiteBallPosition();
        }
    }

    void onCanDragWhiteBallChanged()
    {
        if (this.DragModel.CanDrag.Value)
        {
            // Resetting to the full delay makes the first periodic send wait 0.33 s after dragging
            // is enabled.
            this.delay = this.delayTime;
        }
    }

    void Update()
    {
        if (TableModel.IsMyTurn() && this.DragModel.IsBallBeingDragged)
        {
            this.delay -= Time.deltaTime;
            // Example: at 60 frames a second the delay drops by about 0.0167 per frame, so a send
            // happens about every 20 frames.
            if (this.delay <= 0f)
            {
                this.delay = this.delayTime;
                this.SendWhiteBallPosition();
            }
        }
    }

    void SendWhiteBallPosition()
    {
        // The cue ball is the ball with Id 0; First throws if the physics engine holds no such
        // ball.
        BallModel cueBall = this.PhysicsEngine.Balls.First(x => x.Id == 0);

        this.TableService.SendBallPosition(cueBall.RawPosition);
    }
}
}
