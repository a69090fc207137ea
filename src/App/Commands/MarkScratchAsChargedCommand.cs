/*
 * Sets the shared scratch model's charged flag, which RequestScratchcardChargedCommand checks
 * before it sends another charge request.
 */
using Assets.Scripts.Billiards.Modules.Scratch;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.App.Commands
{
	public class MarkScratchAsChargedCommand : Command
	{
		[Inject] public ScratchModel ScratchModel { get; set; }
		public override void Execute()
		{
			ScratchModel.ScratchCharged = true;
		}
	}
}
