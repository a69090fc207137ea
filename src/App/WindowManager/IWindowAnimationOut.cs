/*
 * Supplies the tween that animates a window out before it is removed.
 */
using DG.Tweening;

namespace Assets.Scripts.Billiards.App.WindowManager
{
	public interface IWindowAnimationOut
	{
		Tweener AnimationOut();
	}
}
