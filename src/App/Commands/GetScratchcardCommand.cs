/*
 * Requests a new scratch card from the item service, but only when the scratch model holds no card
 * or the current card has already been awarded.
 */
using Assets.Scripts.Billiards.App.Services.Item;
using Assets.Scripts.Billiards.Modules.Scratch;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.App.Commands
{
	public class GetScratchcardCommand : Command
	{
		
		[Inject] public IItemService ItemService { get; set; }
		[Inject] public ScratchModel ScratchModel { get; set; }

		public override void Execute()
		{
			if (!ScratchModel.HasScratch || ScratchModel.ScratchAwarded)
			{
				ItemService.GetScratchCard();
			}
		}
		
	}
}
