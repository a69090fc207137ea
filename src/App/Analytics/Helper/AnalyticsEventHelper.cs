/*
 * Holds the string constants that label analytics events: one group gives the category an event
 * belongs to, and the other gives the event's name within that category. The values are plain
 * lowercase strings, so code that builds an event payload can read them from here instead of
 * repeating literals. Anything that matches on these values depends on their exact spelling. The
 * fields are static readonly rather than const, so they are resolved when the class is initialized
 * and are not copied into calling assemblies.
 */
using UnityEngine;
using Gamedesire.Core.Required.IO;
using Gamedesire.Common.Data;
using Gamedesire.Common.Tools;
using Gamedesire.Core.Required.Networking;
using Gamedesire.Core.Required.Security;
using Assets.Scripts.Billiards.Modules.Social.Helpers;
using Assets.Scripts.Billiards.Modules.PlayerShared.Helpers;

namespace Assets.Scripts.Billiards.App.Analytics.Helper
{
    public static class AnalyticsEventHelper
    {
		/// <summary>
		/// Category values: each event carries one of these as its grouping, and the receiver sees
		/// the literal text, so changing a value changes what is recorded.
		/// </summary>
		public static readonly string CATEGORY_PLAYER_INFO = "player_info";
		public static readonly string CATEGORY_DEBUG = "debug";
		public static readonly string CATEGORY_GAMEPLAY = "gameplay";
		public static readonly string CATEGORY_ACTIVITY = "activity";
		public static readonly string CATEGORY_MONETISATION = "monetisation";
		public static readonly string CATEGORY_BONUS = "bonus";
		public static readonly string CATEGORY_FUNNEL = "funnel";
		public static readonly string CATEGORY_MOBILE_ONLY = "mobile_only";
		public static readonly string CATEGORY_UI = "ui";

		/// <summary>
		/// Event names follow. A field name and its string value do not always match, so callers
		/// should use the field and treat its value as the recorded identifier.
		/// </summary>
		public static readonly string NAME_PLAYERD_ENTERED = "player_entered";
		public static readonly string NAME_FB_DEMOGRAPHY = "fb_demography";
		public static readonly string NAME_TRAFFIC_SOURCE = "traffic_source";
		public static readonly string NAME_LEVEL_UP = "level_up";
		public static readonly string NAME_ACHIEVEMENT_UNLOCKED = "achievement_unlocked";
		public static readonly string NAME_DEBUG_INFO = "debug_info";
		public static readonly string NAME_RECONNECTION = "reconnection";
		public static readonly string NAME_GAME_STATUS = "game_status";
		public static readonly string NAME_MATCHING_STATUS = "matching_status";
		public static readonly string NAME_TUTORIAL_STATUS = "tutorial_status";
		public static readonly string NAME_TOURNAMENT_STATUS = "tournament_status";
		public static readonly string NAME_TRAINING_STATUS = "training_status";
		public static readonly string NAME_PURCHASE_ATTEMPT = "purchase_attempt";
		public static readonly string NAME_PURCHASE_SUCCESS = "purchase_success";
		public static readonly string NAME_BONUS_STATUS = "bonus_status";
		public static readonly string NAME_SESSION_FUNNEL_STEP = "session_funnel_step";
		public static readonly string NAME_LOGIN_STATUS = "login_status";
		public static readonly string NAME_UPDATE_STATUS = "app_update_status";
		public static readonly string NAME_TOOLTIP_STATUS = "tooltip_status";
		public static readonly string NAME_BUTTON_CLICKED = "button_clicked";
		public static readonly string NAME_SPECIAL_OFFER_WINDOW = "special_offer_window";
		public static readonly string NAME_AB_TEST_GROUPS = "ab_test_groups";

        public static readonly string NAME_MAIL_LOBBY_SELECTION = "main_lobby_selection";
    }
}
