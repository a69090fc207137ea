/*
 * Opens the player profile window for a user on a given tab. Execute activates the injected
 * profile object, prepares its content, and hands the viewer's own ID, the target ID, the tab and
 * the current game to the model controller. It then shows the window, tells each NotForMyPlayer
 * child whose profile is open, and requests profile data loads.
 */
using Assets.Scripts.Billiards.App.Analytics.Event;
using Assets.Scripts.Billiards.App.Analytics.Service;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.Services.Player;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Billiards.Modules.PlayerProfile.Controllers;
using Assets.Scripts.Common.Helpers;
using strange.extensions.command.impl;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.PlayerProfile
{
	public class OpenPlayerProfileCommand : Command
	{
		[Inject]
		public int UserID { get; set; }

		[Inject]
		public PROFIL_TAB_TYPE Card { get; set; }

		[Inject]
		public IPlayerService PlayerService { get; set; }

		[Inject]
		public ShowWindowSignal ShowWindowSignal { get; set; }
		
		[Inject]
		public PlayerGamestateModel playerGamestateModel { get; set; }

		[Inject]
		public AppStateModel StateModel { get; set; }

		[Inject("PlayerProfile")]
		public GameObject playerProfileObject { get; set; }

		public override void Execute()
		{
			playerProfileObject.SetActive(true);
			// When no game is current, the profile opens for Billiard8.
			var gameType = StateModel.CurrentGame.HasValue ? StateModel.CurrentGame.Value: GameTypes.Billiard8;
			playerProfileObject.GetComponentInChildren<PlayerProfileChangeContent>().PrepareLoading();                       
			playerProfileObject.GetComponentInChildren<PlayerProfileModelController>().SetUsersID(playerGamestateModel.PlayerSocialModel.ID, UserID, Card, gameType);       
			ShowWindowSignal.Dispatch
			(new WindowContentVO
				(
				 playerProfileObject, 
				 true, 
				 Window.PLAYER_PROFILE, false
				)
			);
			
			// Passing true includes inactive children, so parts hidden at this moment also learn
			// whether the profile is the viewer's own.
			var notForMe = playerProfileObject.GetComponentsInChildren<NotForMyPlayer>(true);
			foreach (var n in notForMe)
			{
				n.OnOpenProfile(UserID, playerGamestateModel.PlayerSocialModel.ID);
			}
			// The viewer's own profile is always requested, and a second request is made only when
			// the target is another user.
			PlayerService.LoadPlayerProfile(playerGamestateModel.PlayerSocialModel.ID);                           
			if (UserID != playerGamestateModel.PlayerSocialModel.ID)
			{                                                                     
				PlayerService.LoadPlayerProfile(UserID);                
			}
		}
	}
}
