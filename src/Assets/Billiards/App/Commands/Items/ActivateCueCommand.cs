/*
 * Makes the injected cue id the player's selected cue by passing it to the item service.
 */
using Assets.Scripts.Billiards.App;
using Assets.Scripts.Billiards.App.Analytics.Event;
using Assets.Scripts.Billiards.App.Analytics.Helper;
using Assets.Scripts.Billiards.App.Analytics.Service;
using Assets.Scripts.Billiards.App.Helpers;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.Services.Item;
using Assets.Scripts.Billiards.App.Services.Mission;
using Assets.Scripts.Billiards.App.Utils;
using Assets.Scripts.Billiards.Modules.Shop.Visuals.Behaviour;
using strange.extensions.command.impl;
using Assets.Scripts.Billiards.App.Helpers.Geoblocking;
using Assets.Scripts.Billiards.Modules.Shop.Models;

namespace Assets.Billiards.App.Commands.Items
{
	public class ActivateCueCommand : Command
	{
		[Inject]
		public string CueId { get; set; }

		[Inject]
		public IItemService ItemService { get; set; }

		public override void Execute()
		{
			// No ownership or active-cue check happens here, so the id reaches SelectCue exactly
			// as injected.
			ItemService.SelectCue(CueId);
		}
	}
}
