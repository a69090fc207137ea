/*
 * Handles the warmup bonus claim reply. Only when it has a status field equal to "Ok" does it pass
 * the full message to ParsePlayerInfoSignal and clear the flag that shows the warmup bonus. Any
 * other reply changes nothing.
 */
using strange.extensions.command.impl;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.App.Models.PlayerModels;

public class WarmupBonusCollectedCommand : Command
{
	[Inject]
	public string Message { get; set; }

	[Inject]
	public PlayerGamestateModel PlayerGamestateModel { get; set; }

	[Inject]
	public ParsePlayerInfoSignal ParsePlayerInfoSignal { get; set; }

	public override void Execute()
	{
		JSONObject jsonResponse = new JSONObject(Message);
		bool isBonusClaimSuccessful = jsonResponse.HasField("status") && jsonResponse.GetField("status").str == "Ok";

		if(isBonusClaimSuccessful)
		{
			ParsePlayerInfoSignal.Dispatch(new JSON(Message));
			PlayerGamestateModel.ExtrasModel.ShouldShowWarmupBonus = false;
		}
	}
}
