/*
 * Sends an analytics event for an awarded scratch card: AnalyticsEvents turns the injected signal
 * payload's quantity into event JSON, which is then passed to AnalyticsService.
 */
using Assets.Scripts.Billiards.App.Analytics.Event;
using Assets.Scripts.Billiards.App.Analytics.Service;
using Assets.Scripts.Billiards.App.Signals;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.Modules.Scratch.Commands
{
	public class SendScratchAwardedAnalyticsEventCommand : Command
	{
		[Inject] public ScratchcardAwardedSignalVO SignalVO { get; set; }
		[Inject] public AnalyticsService AnalyticsService { get; set; }
		[Inject] public AnalyticsEvents AnalyticsEvents { get; set; }
		
		public override void Execute()
		{
			var eventJson = AnalyticsEvents.PrepareScratchcardAwardedEvent(SignalVO.quantity);
			AnalyticsService.SendEvent(eventJson);
		}
	}
}
