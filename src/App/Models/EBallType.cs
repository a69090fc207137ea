namespace Assets.Scripts.Billiards.App.Models
{
    // A player's group of balls, as the table logic sends it (logic_status player_balls_0/1)
    public enum EBallType
    {
        BALL_TYPE_NONE,
        BALL_TYPE_WHITE,
        BALL_TYPE_FULL,
        BALL_TYPE_HALF,
        BALL_TYPE_BLACK,
        BALL_TYPE_UNKNOWN
    }
}
