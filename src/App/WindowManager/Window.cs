/*
 * Kinds of window, used to tag open windows and map them to analytics places.
 */
namespace Assets.Scripts.Billiards.App.WindowManager
{
	public enum Window
	{
		NONE,
		MODAL,
		SHOP,
		OTHER,
		RANKINGS,
		RESULT_SCREEN,
		PLAYER_PROFILE,
		WINNER_SCREEN
	}
}
