/*
 * Requested moves between app states, such as returning to the lobby, selecting a game, matching,
 * playing and ending play.
 */
namespace Assets.Scripts.Billiards.App.Models
{
    public enum AppTransitions
    {
        GO_TO_LOBBY,
        GO_BACK,
        LOGOUT,
        SELECT_GAME,
        SELECT_GAME_MODE,
        SELECT_CUP_MODE,
        START_TUTORIAL,
        BEGIN_TRAINING,
        PROCEED_TO_MATCHING,
        PROCEED_TO_MATCHING_CUP,
        PROCEED_TO_MATCHING_FRIENDS,
        CONNECT_TO_TABLE,
        BEGIN_PLAY,
        END_PLAY,
        PLAY_AGAIN,
        BACK_TO_CUP
    }
}
