/*
 * Declares the table module's StrangeIoC signal types. Each is an empty subclass of Signal, and
 * its generic arguments fix what Dispatch passes to listeners. Being separate types lets each be
 * injected and listened to on its own, as TableService does with several of them.
 */
using Assets.Scripts.Billiards.Modules.Shop.Models;
using Assets.Scripts.Billiards.Modules.Table.Balls;
using Assets.Scripts.Billiards.Modules.Table.Cue;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.Notifications;
using Assets.Scripts.Billiards.Modules.Table.SignalsData;
using strange.extensions.signal.impl;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.Signals
{
    /// <summary>
    /// Carries the full results message JSON, dispatched unchanged by TableService.OnResults.
    /// </summary>
    public class ParseGameResultsSignal : Signal<JSON>
    {
    }

    public class ParseGamestateGameResultsSignal : Signal<JSON>
    {
    }

    public class ShowResultsScreenSignal : Signal
    {
    }

    public class ShowPendingAchievementsScreenSignal : Signal<UnityEngine.Events.UnityAction>
    {
    }

    public class PrepareEndGameSummarySignal : Signal
    {
    }

    /// <summary>
    /// Carries only the status string of a rematch message.
    /// </summary>
    public class RematchResponseSignal : Signal<string>
    {
    }

    public class OpponentLeftTableSignal : Signal { }

    public class OpponentRequestedRematchSignal : Signal { }

    public class RematchSuccededSignal : Signal { }

    public class RematchRequestedSignal : Signal { }

    public class TableContextStartSignal : Signal { }

    public class TableInitializedSignal : Signal { }

    public class EndTurnSignal : Signal { }

    /// <summary>
    /// Its int is the current_player value from a status message. TableService sends it only once
    /// ball positions are known.
    /// </summary>
    public class StartTurnSignal : Signal<int> { }

    public class TableStartSignal : Signal { }

    public class SimulationStartSignal : Signal { }

    public class SimulationStopSignal : Signal { }

    public class MakeShootSignal : Signal { }

    public class ShootSignal : Signal<string> { }

    public class AfterShootSignal : Signal { }

    public class MoveStartSignal : Signal { }

    public class MoveEndSignal : Signal { }

    public class ResetSignal : Signal { }

    public class BallPocketedSignal : Signal<BallController> { }

    public class BallMovedToTableSignal : Signal<BallController> { }

    public class MoveBallToTableSignal : Signal<BallModel> { }

    public class MoveBallToRailSignal : Signal<BallModel> { }

    public class ReturnBallToTableSignal : Signal { }

    public class GhostBallCollidedSignal : Signal<GhostBallView, RaycastHit2D> { }

    public class GhostBandCollidedSignal : Signal<GhostBallView, RaycastHit2D> { }

    public class BallMoveStartSignal : Signal<BallController> { }

    public class BallMoveStopSignal : Signal<BallController> { }

    public class BallEliminatedSignal : Signal<int> { }

    /// <summary>
    /// Carries the raw ball_positions message string, dispatched before the physics engine loads
    /// it.
    /// </summary>
    public class BallsPositionSignal : Signal<string> { }

    /// <summary>
    /// Fired by TableService 0.1 seconds after a ball layout has been loaded into the physics
    /// engine.
    /// </summary>
    public class BallsPositionImportedSignal : Signal { }

    public class PlayerTurnSignal : Signal<int> { }

    public class PlayerBallUpdatedSignal : Signal { }

    public class OpponentBallUpdateSignal : Signal { }

    public class NotificationSignal : Signal<NotificationTypes, int, bool>
    {
    }

    public class BlackBallPickColorSignal : Signal { }

    public class AnsweredSignal : Signal<GameLogicAnswers, int> { }

    public class AfterBallNominationSignal : Signal<int> { }

    public class TimeoutSignal : Signal
    {
    }

    public class LowTimeSignal : Signal
    {
    }

    public class PushoutSignal : Signal { }

    public class AfterPushoutSignal : Signal { }

    /// <summary>
    /// The arguments are the ball id, the target position and the raw ball_position message, in
    /// that order.
    /// </summary>
    public class PositionBallSignal : Signal<int, Vector2, string> { }

    /// <summary>
    /// Carries a logic_status message converted field by field into LogicStatusSignalData.
    /// </summary>
    public class LogicStatusSignal : Signal<LogicStatusSignalData> { }

    public class LaserSightSelected : Signal { }

    public class PowerShotSelected : Signal { }

    public class MegaSpinSelected : Signal { }

    public class ChangeMyCueSignal : Signal<ShopCueItemVO> { }

    public class ChangeOpponentCueSignal : Signal<ShopCueItemVO> { }

    public class PlayerProfileUpdatedSignal : Signal { }

    public class SnookerFaulSignal : Signal<SnookerFaulSignalData, int> { }

    public class BallColidedSignal : Signal<BallCollisionSignalData> { }

    public class PlayResultsSoundSignal : Signal<bool> { }

    public class PlayLevelUpSoundSignal : Signal { }

    /// <summary>
    /// True when the side that resigned is the local player's side.
    /// </summary>
    public class PlayerConcedeSignal : Signal<bool> { }

    public class HideConcedeSignal : Signal { }
}
