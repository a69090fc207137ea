/*
 * Called on window components once the in-animation ends, or at once when there is none.
 */
namespace Assets.Scripts.Billiards.App.WindowManager
{
	public interface IAfterWindowAnimationIn
	{
		void AfterAnimationIn();
	}
}
