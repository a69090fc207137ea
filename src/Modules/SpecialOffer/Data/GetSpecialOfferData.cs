/*
 * Collects request fields into one JSON object. The constructor adds the player and locale fields,
 * and SetGameStatistic adds three game counts. ToString prints whatever has been added so far.
 */
namespace Assets.Scripts.Billiards.Modules.SpecialOffer.Data
{
	// The parameters of the get_crm_offers request; ToString gives its JSON.
	public class GetSpecialOfferData
	{
		private readonly JSON data = new JSON();

		public GetSpecialOfferData(string nick, int affiliateId, string timeZone, string language, double registrationTimestamp)
		{
			data.AddField("nick", nick);
			data.AddField("affiliate_id", affiliateId);
			data.AddField("timezone", timeZone);
			data.AddField("language", language);
			data.AddField("registration_timestamp", registrationTimestamp);
		}

		/// <summary>
		/// This call is optional; ToString without it leaves out the three counts.
		/// </summary>
		public void SetGameStatistic(long gamesPlayed, long gamesWon, long gamesLost)
		{
			data.AddField("games_played", gamesPlayed);
			data.AddField("games_won", gamesWon);
			data.AddField("games_lost", gamesLost);
		}

		public override string ToString()
		{
			return data.Print();
		}
	}
}
