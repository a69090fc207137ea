/*
 * Kinds of error; only one is defined, a lost server connection.
 */
namespace Assets.Scripts.Billiards.Modules.Lobby.ErrorWindow
{
	public enum ErrorTypes
	{
		LOST_SERVER_CONNECTION
	}
}
