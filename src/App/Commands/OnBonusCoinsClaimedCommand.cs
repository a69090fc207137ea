/*
 * Handles the server reply to a coins bonus claim given as a JSON string. It always copies the
 * last bonus timestamp and the server time into the models. Only when the reply has a status field
 * does it also update the coin balance and dispatch the bonus claimed signal.
 */
using strange.extensions.command.impl;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Signals;

namespace Assets.Scripts.Billiards.App.Commands
{
	public class OnBonusCoinsClaimedCommand : Command
	{
		[Inject]
		public string message { get; set; }

		[Inject]
		public PlayerGamestateModel PlayerGamestateModel { get; set; }

		[Inject]
		public ServerTimeModel ServerTimeModel { get; set; }

		[Inject]
		public GalsaroBonusClaimedSignal bonusClaimedSignal { get; set; }

		public override void Execute()
		{
			JSONObject jsonResponse = new JSONObject(message);
			JSONObject player_info = jsonResponse.GetField("player_info");
			// Any status field counts as success, whatever its value.
			bool isBonusClaimSuccessful = jsonResponse.HasField("status");

			PlayerGamestateModel.PlayerGameplayModel.LastCoinsBonusTimestamp = (long)player_info.GetField("last_coins_bonus_awarded_timestamp").n;
			ServerTimeModel.Timestamp = (long)jsonResponse.GetField("server_timestamp").n;

			if (isBonusClaimSuccessful)
			{
				PlayerGamestateModel.PlayerInventoryModel.Galsaro.Value = (long)player_info.GetField("coins").n;
				bonusClaimedSignal.Dispatch();
			}
		}
	}
}
