/*
 * Empty marker interface with no members to implement.
 */
namespace Assets.Scripts.Billiards.Modules.Notifications
{
	public interface INotification
	{
	}
}
