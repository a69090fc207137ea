/*
 * Data for an invitation from an opponent, built from a server JSON object by FromJSON and shown
 * in logs through ToString.
 */
using Assets.Scripts.Billiards.App.Helpers;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.Modules.Notifications;

namespace Assets.Scripts.Billiards.Modules.Notifications
{
	public class InviteFromOponentNotification : INotification
	{
		public int OponentId { get; set; }

		public string OpponentUID { get; set; }

		public string OpponentName { get; set; }

		public string OpponentImgUrl { get; set; }

		public GameTypes GameType { get; set; }

		public string InvitationId { get; set; }

		public string LocationId { get; set; }

		public override string ToString()
		{
			return string.Format("[InviteFromOponentNotification: OponentId={0}, GameType={1}, InvitationId={2}, LocationId={3}]", OponentId, GameType, InvitationId, LocationId);
		}

		public static InviteFromOponentNotification FromJSON(JSON data)
		{
			// game_id is a string key that GameTypesHelper maps to the GameTypes enum.
			string gameId = data["game_id"].str;
			// The numeric oponent_id field is cast to int.
			InviteFromOponentNotification notification = new InviteFromOponentNotification
			{
				OponentId = (int)data["oponent_id"].n,
				OpponentUID = data["opponent_uid"].str,
				OpponentName = data["opponent_name"].str,
				OpponentImgUrl = data["opponent_img_url"].str,
				GameType = GameTypesHelper.GetTypeEnum(gameId),
				InvitationId = data["invitation_id"].str
			};
			return notification;
		}
	}
}
