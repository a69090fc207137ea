namespace Assets.Scripts.Billiards.App.Context
{
	// The kind of table a TableContextView makes
	public enum TypeOfGame
	{
		MULTIPLAYER,
		SINGLE_PLAYER,
		TUTORIAL
	}
}
