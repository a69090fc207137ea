/*
 * Sends one charge request for the current scratch card, and skips it when a request is already
 * pending or the model marks the card as charged (see MarkScratchAsChargedCommand).
 */
using Assets.Scripts.Billiards.App.Services.Item;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.Modules.Scratch.Commands
{
	public class RequestScratchcardChargedCommand : Command
	{
		[Inject] public ScratchModel ScratchModel { get; set; }
		[Inject] public IItemService ItemService { get; set; }
		
		public override void Execute()
		{
			if (!ScratchModel.ChargeScratchRequested && !ScratchModel.ScratchCharged)
			{
				ScratchModel.ChargeScratchRequested = true;
				ItemService.RequestScratchcardCharged();
			}
		}
	}
}
