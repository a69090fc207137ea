/*
 * Supplies the tween that animates a window in; its completion triggers the after-in callbacks.
 */
using DG.Tweening;

namespace Assets.Scripts.Billiards.App.WindowManager
{
	public interface IWindowAnimationIn
	{
		Tweener AnimationIn();
	}
}
