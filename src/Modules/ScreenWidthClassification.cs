/*
 * A two-way screen width class; NARROW, being zero, is the default.
 */
namespace Assets.Scripts.Billiards.Modules
{
	public enum ScreenWidthClassification
	{
		NARROW,
		WIDER
	}
}
