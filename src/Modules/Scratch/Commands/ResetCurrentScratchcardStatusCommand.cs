/*
 * Clears the current scratch card status by calling ScratchModel.Reset, with no other effect.
 */
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.Modules.Scratch.Commands
{
	public class ResetCurrentScratchcardStatusCommand : Command
	{
		[Inject] public ScratchModel ScratchModel { get; set; }
		
		public override void Execute()
		{
			ScratchModel.Reset();
		}
	}
}
