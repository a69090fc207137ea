/*
 * Asks the player service for special offers. It sends the player's nickname, a numeric affiliate
 * ID, a time-zone name, a language code and the first-run timestamp. GetParameters is virtual and
 * returns the standard set here. AdditionalSnookerParameters extends that set with snooker game
 * counts.
 */
using System;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.Services.Player;
using Assets.Scripts.Billiards.Modules.SpecialOffer.Data;
using Assets.Scripts.Common.Helpers;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.Modules.SpecialOffer.Commands
{
	public class GetSpecialOfferCommand : Command
	{
		[Inject]
		public IPlayerService IPlayerService { get; set; }

		[Inject]
		public PlayerGamestateModel GamesatateModel { get; set; }

		[Inject]
		public ApplicationModel ApplicationModel { get; set; }

		[Inject]
		public ConfigModel ConfigModel { get; set; }

		public override void Execute()
		{
			IPlayerService.GetSpecialOffer(GetParameters());
		}

		protected virtual GetSpecialOfferData GetParameters()
		{
			return GetStandardParameters();
		}

		private GetSpecialOfferData GetStandardParameters()
		{
			// UtcNow minus Now is the local offset negated, which matches the Etc/GMT sign
			// convention. At UTC+2 the difference is -2 hours and the name becomes Etc/GMT-2, and
			// at zero the format gives Etc/GMT+0. Minutes are dropped.
			var timeZoneDifference = DateTime.UtcNow - DateTime.Now;
			var timeZone = "Etc/GMT" +  timeZoneDifference.Hours.ToString("+0;-#");

			// int.Parse throws on a missing or non-numeric affiliate ID, which aborts the request.
			var affiliateId = int.Parse(ConfigModel.AffiliateId);

			// Keeps the text before the first underscore, so en_US becomes en.
			var language = ApplicationModel.Language.Split('_')[0];

			var registrationTimestamp = UnityEngine.PlayerPrefs.GetString("FirstRunTimestamp");

			var parameters = new GetSpecialOfferData(GamesatateModel.PlayerSocialModel.Nickname,
													 affiliateId,
													 timeZone,
													 language,
													 double.Parse(registrationTimestamp));

			return parameters;
		}

		private GetSpecialOfferData AdditionalSnookerParameters()
		{
			var parameters = GetStandardParameters();

			// Losses are derived as played minus won, so 10 played and 4 won sends 6 lost.
			var snookerStats = GamesatateModel.GameStatisticsModel[GameTypes.Snooker];
			parameters.SetGameStatistic(snookerStats.GamesPlayed,
										snookerStats.GamesWon,
										snookerStats.GamesPlayed - snookerStats.GamesWon);

			return parameters;
		}
	}
}
