/*
 * Game modes, such as quick game, tournament, practise and tutorial.
 */
namespace Assets.Scripts.Billiards.App.Helpers
{
	public enum GameModeType
	{
		QUICK_GAME,
		TOURNAMENT,
		PRACTISE,
		TUTORIAL,
		EXPERT,
		SNOOKERSIX
	}
}
