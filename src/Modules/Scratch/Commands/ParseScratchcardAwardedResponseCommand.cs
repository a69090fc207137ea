/*
 * Handles the award response: when status is "ok", it marks the scratch card as awarded and
 * dispatches ScratchcardAwardedSignal with the current reward id and the response quantity.
 */
using Assets.Scripts.Billiards.App.Signals;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.Modules.Scratch.Commands
{
	public class ParseScratchcardAwardedResponseCommand : Command
	{
		[Inject] public string Data { get; set; }
		[Inject] public ScratchcardAwardedSignal ScratchcardAwardedSignal { get; set; }
		[Inject] public ScratchModel ScratchModel { get; set; }
		
		public override void Execute()
		{
			var json = new JSON(Data);
			var status = json["status"];
			if (status != null && status.str == "ok")
			{
				ScratchModel.ScratchAwarded = true;
				var quantity = (long) json["quantity"].n;
				// The reward id must already be stored, for example by ParseScratchInfoCommand,
				// for this read to succeed.
				var signalVo = new ScratchcardAwardedSignalVO(ScratchModel.CurrentReward.Value.Value, quantity);
				ScratchcardAwardedSignal.Dispatch(signalVo);
			}
		}
	}
}
