// Stand-in for the AppsFlyer SDK (install and in-app event analytics): nothing is sent; the customer id and
// every tracked event are recorded.
using System.Collections.Generic;

public static class AppsFlyer
{
	public static string CustomerUserId;
	public static readonly List<KeyValuePair<string, Dictionary<string, string>>> Events = new List<KeyValuePair<string, Dictionary<string, string>>>();

	public static void setCustomerUserID(string id)
	{
		CustomerUserId = id;
	}

	public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues)
	{
		Events.Add(new KeyValuePair<string, Dictionary<string, string>>(eventName, eventValues));
	}
}
