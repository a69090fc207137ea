/*
 * Decides what follows a finished game. Tournament games show the results screen at once. Other
 * games retain the command, wait a short delay, and show pending achievements at most once if any
 * exist for the game type. Then they show the results and, when flagged, a one-time warmup bonus
 * before releasing the command.
 */
using DG.Tweening;
using strange.extensions.command.impl;
using Assets.Scripts.Billiards.Modules.Table.Signals;
using Assets.Scripts.Billiards.Modules.Table.Notifications;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.Modules.Shop.Models;
using Assets.Scripts.Billiards.App.Helpers;
using strange.extensions.injector.api;
using Assets.Scripts.Billiards.App.Repository.DataStorage;
using UnityEngine;
using Assets.Scripts.Billiards.Modules.Shop.Notifications;
using Assets.Scripts.Billiards.App.Services.Player;
using Assets.Scripts.Common.Services.Commerce.Responses;
using Assets.Scripts.Common.Services.Commerce.Request;
using Assets.Scripts.Common.Services.Commerce.Common;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.App.WindowManager;

namespace Assets.Scripts.Billiards.Modules.Table.Commands.Multiplayer
{
	public class PrepareEndGameSummaryCommand : Command
	{
		/// <summary>
		/// Delay in seconds before the pending-achievements check runs.
		/// </summary>
		const float PENDING_ACHIEVEMENTS_DELAY = 0.35f;

		[Inject]
		public TableConnectionModel TableConnectionModel { get; set; }

		[Inject]
		public PendingAchievementsModel PendingAchievementsModel { get; set; }


		[Inject]
		public ShowResultsScreenSignal ShowResultsScreenSignal { get; set; }

		[Inject]
		public ShowPendingAchievementsScreenSignal ShowPendingAchievementsScreenSignal { get; set; }

		[Inject]
		public PlayerGamestateModel PlayerGamestateModel { get; set; }

		[Inject]

		public ShowWarmupBonusSignal ShowWarmupBonusSignal { get; set; }

		public PrepareEndGameSummaryCommand ()
		{
		
		}

		public override void Execute ()
		{	
			if (TableConnectionModel.IsTournament) 
			{
				ShowResultsScreenSignal.Dispatch ();
				return;
			}
			DOVirtual.DelayedCall (PENDING_ACHIEVEMENTS_DELAY, ContinueWithPendingAchievements);
			// Retain keeps the command alive across the delayed call. The matching Release is in
			// OnPendingAchievementsShown, which both achievement branches reach.
			Retain ();
		}

		private void ContinueWithPendingAchievements()
		{
			GameTypes gameType = GameTypesHelper.ConvertToGameType(TableConnectionModel.GameType);
			// AchievementsChecked is set before dispatching, so a later run skips the achievements
			// screen even if achievements are still pending.
			if(PendingAchievementsModel.HasPendingAchievements(gameType) && !PendingAchievementsModel.AchievementsChecked)
			{
				PendingAchievementsModel.AchievementsChecked = true;
				// The callback travels with the signal, so results appear only when the
				// achievement window's OK action invokes it.
				ShowPendingAchievementsScreenSignal.Dispatch(OnPendingAchievementsShown);
			}
			else
			{
				OnPendingAchievementsShown();
			}
		}

		private void OnPendingAchievementsShown()
		{
			ShowResultsScreenSignal.Dispatch ();
			if (PlayerGamestateModel.ExtrasModel.ShouldShowWarmupBonus)
			{
				// The flag is cleared before dispatching, so the bonus shows only once.
				PlayerGamestateModel.ExtrasModel.ShouldShowWarmupBonus = false;
				ShowWarmupBonusSignal.Dispatch ();
			}
			Release();
		}
	}
}
