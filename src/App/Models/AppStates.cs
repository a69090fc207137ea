/*
 * App flow states in declaration order: startup loading and login, then game and table selection,
 * matchmaking, connecting, play, results, training and tutorial.
 */
namespace Assets.Scripts.Billiards.App.Models
{
    public enum AppStates
    {
        INITIALIZING,
        INITIALIZING_ASSETS_LOADER,
        LOADING_PREREQUISITES,
        PARALLEL_LOADING,
        EXTERNAL_INIT_MODE,
        LOGIN,
        GAME_SELECT,
        GAME_MODE_SELECT,
        TABLE_SELECT,
        CUP_TABLE_SELECT,
        MATCHING_PLAYERS,
        MATCHING_FRIENDS,
        MATCHING_CUP_PLAYERS,
        CONNECTING_TO_TABLE,
        PLAYING_GAME,
        GAME_RESULTS,
        TRAINING,
        TUTORIAL
    }
}
