/*
 * Called on window components just before a closed window is hidden or destroyed.
 */
namespace Assets.Scripts.Billiards.App.WindowManager
{
	public interface IAfterWindowAnimationOut
	{
		void AfterAnimationOut();
	}
}
