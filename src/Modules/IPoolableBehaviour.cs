/*
 * Callbacks that Pool calls on an object's components when the object is taken out or returned.
 */
namespace Assets.Scripts.Billiards.Modules
{
	public interface IPoolableBehaviour
	{
		void StartAfterPool();
		void OnReturnToPool();
	}
}
