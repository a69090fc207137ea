/*
 * Hook run on a spawner before it instantiates its prefab.
 */
namespace Assets.Scripts.Common.Helpers
{
	public interface IBeforSpawner
	{
		void Apply();
	}
}
