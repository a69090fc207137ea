/*
 * Bridges the rankings to the game-state message channel. InitHandlers must run before
 * GetRankings, because it stores the handler and routes "get_rankings" replies to
 * OnGetRankingsSignal.
 */
using Assets.Scripts.Billiards.App.Services;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.Modules.Rankings.Models;

namespace Assets.Scripts.Billiards.Modules.Rankings.Services
{
	public class RankingsService : IGamestateServiceHandler, IRankingsService
	{
		[Inject]
		public OnGetRankingsSignal OnGetRankingsSignal { get; set; }

		[Inject]
		public RankingsReadySignal RankingsReadySignal { get; set; }

		[Inject]
		public RankingsModel RankingsModel { get; set; }

		private IMessageHandler messageHandler { get; set; }

		public void InitHandlers(GamestateService gamestateService)
		{
			messageHandler = gamestateService;
			messageHandler.AddMessageHandler("get_rankings", OnGetRankingsSignal);
		}

		public void GetRankings()
		{
			// When the data is stale and no download is running, a request is sent and the
			// downloading flag is set, so repeated calls do not resend it.
			if (RankingsModel.ShouldUpdateRankings())
			{
				messageHandler.SendMessage("get_rankings", string.Empty);
				RankingsModel.IsDownloading = true;
			}
			else if (!RankingsModel.IsDownloading)
			{
				// Fresh data is reported ready at once. During a download, readiness comes from
				// the parse command instead.
				RankingsReadySignal.Dispatch();
			}
		}
	}
}
