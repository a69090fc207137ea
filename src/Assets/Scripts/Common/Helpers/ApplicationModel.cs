/*
 * Holds app-wide settings; the constructor takes the language from the current locale and starts
 * DeviceRuns at zero.
 */
namespace Assets.Scripts.Common.Helpers
{
	public class ApplicationModel
	{
        public string Language;
		public string GameID;
		public int DeviceRuns;
		public bool AppIsTerminate;

		public ApplicationModel()
		{
			Language = Globalization.GetLocale();
			GameID = "POOLLIVEPRO_V2";
			DeviceRuns = 0;
		}
	}
}
