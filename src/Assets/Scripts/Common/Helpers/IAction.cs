/*
 * A single parameterless action that a component can expose.
 */
namespace Assets.Scripts.Common.Helpers
{
	public interface IAction
	{
		void Action();
	}
}
