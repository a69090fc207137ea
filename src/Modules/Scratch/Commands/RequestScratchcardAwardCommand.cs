/*
 * Asks the item service to award the scratch card once; the model's AwardScratchRequested flag
 * blocks repeat requests until something clears it.
 */
using Assets.Scripts.Billiards.App.Services.Item;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.Modules.Scratch.Commands
{
	public class RequestScratchcardAwardCommand : Command
	{
		[Inject] public IItemService ItemService { get; set; }
		[Inject] public ScratchModel ScratchModel { get; set; }
		public override void Execute()
		{
			if (!ScratchModel.AwardScratchRequested)
			{
				ScratchModel.AwardScratchRequested = true;
				ItemService.RequestScratchcardAward();
			}
		}
	}
}
