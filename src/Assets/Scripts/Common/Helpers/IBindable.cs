/*
 * Empty marker interface; it is recognized by its type alone.
 */
namespace Assets.Scripts.Common.Helpers
{
	public interface IBindable
	{
	}
}
