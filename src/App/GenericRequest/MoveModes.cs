/*
 * The explicit values start at 1, so the default value 0 names no member.
 */
namespace Assets.Scripts.Billiards.App.GenericRequest
{
	public enum MoveModes
	{
		Move = 1,
		Wait = 2
	}
}
