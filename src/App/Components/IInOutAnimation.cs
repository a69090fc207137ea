/*
 * Components that animate in and out, each over a duration the caller gives.
 */
namespace Assets.Scripts.Billiards.App.Components
{
	public interface IInOutAnimation
	{
		void AnimateIn(float duration);
		void AnimateOut(float duration);
	}
}
