// Stand-in for Soomla Profile's UserProfile (the signed-in user's details) and the JSON value of its Extra map.
using System.Collections.Generic;

namespace Soomla.Profile
{
	public class UserProfile
	{
		public string ProfileId, FirstName, AvatarLink, Location, Birthday, Gender, Language;
		public Dictionary<string, JSONObject> Extra = new Dictionary<string, JSONObject>();
	}
}

namespace Soomla
{
	public class JSONObject
	{
		public string str;
	}
}
