/*
 * Empty marker interface that declares no members for implementers to provide.
 */
namespace Assets.Scripts.Billiards.Modules
{
	public interface IForceInject
	{
	}
}
