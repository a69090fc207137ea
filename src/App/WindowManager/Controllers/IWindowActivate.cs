/*
 * Lets any component in a window's content react when the window is shown.
 */
namespace Assets.Scripts.Billiards.App.WindowManager.Controllers
{
	public interface IWindowActivate
	{
		void Activate();
	}
}
