/*
 * Plain data holder that TableService.OnLogicStatus fills from a logic_status message, one field
 * per key, with integer flags already converted to bool.
 */
using Assets.Scripts.Billiards.App.Models;
namespace Assets.Scripts.Billiards.Modules.Table.SignalsData
{
    public class LogicStatusSignalData
    {
        public int GameId;
        public int GameMoveId;
        public EBallType PlayerBalls0;
        public EBallType PlayerBalls1;
        public int SelectHole;
        public int SelectedHoleId;
        public int Player0PointsBreak;
        public int Player1PointsBreak;
        public int Player0Points;
        public int Player1Points;
        public bool PlayColorBall;
        public bool SelectBall;
        public int SelectedBallId;
        public int LowerBall;
        public bool LastMoveWasSelectBall;
        public bool IsWhiteInHand;
        public int EventID;
        public int EventSide;
        public bool CanPushOut;
        public bool PushOut;
        public bool Question;
        public bool RepeatShortLocked;
        public bool FreeBall;
        /// <summary>
        /// Holds only the first element of the touching_ball_map array.
        /// </summary>
        public int TouchingBallMap;
        public int NominatedBall;
        /// <summary>
        /// Likewise holds only the first element of final_can_nominate_ball_map.
        /// </summary>
        public int CanNominateBallBitMask;

    }
}
