/*
 * Resets the scratch model from a scratch info message, then stores the message's numeric
 * scratch_item_id as the current reward when present.
 */
using System;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.Modules.Scratch.Commands
{
	public class ParseScratchInfoCommand : Command
	{
		[Inject] public String Data { get; set; }
		[Inject] public ScratchModel ScratchModel { get; set; }
		[Inject] public PlayerGamestateModel PlayerGamestateModel { get; set; }
		
		public override void Execute()
		{
			var json = new JSON(Data);

			var scratchItemId = json["scratch_item_id"];
			
			// Reset runs even when scratch_item_id is absent, so such a message still resets the
			// model.
			ScratchModel.Reset();
			
			if (scratchItemId != null)
			{
				ScratchModel.CurrentReward.Value = (int) scratchItemId.n;
			}
		}
	}
}
