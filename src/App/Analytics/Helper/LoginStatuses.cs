/*
 * Login steps the login-status command reports, from attempt to logout.
 */
namespace Assets.Scripts.Billiards.App.Analytics.Helper
{
	public enum LoginStatuses
	{
		Attempt,
		Success,
		Failed,
		Canceled,
		Logout
	}
}
