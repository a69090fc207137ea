/*
 * Steps of the startup funnel, from loading through login to lobby.
 */
namespace Assets.Scripts.Billiards.App.Analytics.Event
{
	public enum FunnelSteps
	{
		Loading,
		Login,
		Lobby
	}
}
