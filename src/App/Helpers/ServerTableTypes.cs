/*
 * Server table kinds, numbered explicitly from 1 rather than 0.
 */
namespace Assets.Scripts.Billiards.App.Helpers
{
	public enum ServerTableTypes
	{
		OneOnOne = 1,
		Challenge = 2,
		Tournament = 3
	}
}
