/*
 * Lets a component report whether something may be shown now.
 */
namespace Assets.Scripts.Billiards.App.WindowManager
{
	public interface ICanShow
	{
		bool CanShow();
	}
}
