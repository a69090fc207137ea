/*
 * On click, dispatches OpenPlayerProfileSignal with the local player's social ID and the MyCues
 * tab, asking for the player's own cue list to be shown.
 */
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.Modules.Analytics.Signals;
using Assets.Scripts.Billiards.Modules.Multiplayer.Signals;
using Assets.Scripts.Billiards.Modules.PlayerProfile;
using Assets.Scripts.Billiards.Modules.PlayerProfile.Controllers;
using Assets.Scripts.Billiards.App.Models.PlayerModels;

namespace Assets.Scripts.Billiards.Modules.Table.Multiplayer.OpenMyCues
{
	public class OpenMyCuesInPlayerProfileController : StrangeBehaviour
	{
		[Inject]
		public OpenPlayerProfileSignal OpenPlayerProfileSignal { get; set; }

		[Inject]
		public PlayerGamestateModel PlayerGamestateModel { get; set; }

		public void OnClick()
		{
			// The ID comes from the gamestate model's local player, so this opens the current
			// user's profile, not an opponent's.
			OpenPlayerProfileSignal.Dispatch (PlayerGamestateModel.PlayerSocialModel.ID, PROFIL_TAB_TYPE.MyCues);
		}
	}
}
