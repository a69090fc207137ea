/*
 * Maps each notification type to the key that MessageIDS returns. The key is the enum member's
 * name, except that the three-timeouts game end reuses the key of B8_EVENT_GAME_END. The table is
 * built once, in the static constructor.
 */
namespace Assets.Scripts.Billiards.Modules.Table.Notifications
{
    using Assets.Scripts.Billiards.App.Models;
    using System;
    using System.Collections.Generic;

    public static class NotificationTypesHelper
    {
        private static Dictionary<NotificationTypes, string> typeToNameMapping;

        static NotificationTypesHelper()
        {
            typeToNameMapping = new Dictionary<NotificationTypes, string>();

            // If two members share a numeric value, Enum.GetName returns one name for both, so
            // they get the same key.
            foreach (NotificationTypes notification in Enum.GetValues(typeof(NotificationTypes)))
            {
                typeToNameMapping[notification] = Enum.GetName(typeof(NotificationTypes), notification);
            }

            // This runs after the loop, so it replaces the name that the loop set.
            typeToNameMapping[NotificationTypes.B_EVENT_GAME_END_3_TIMEOUTS] = NotificationTypes.B8_EVENT_GAME_END.ToString();
        }

        public static string MessageIDS(this NotificationTypes type)
        {
            if (typeToNameMapping.ContainsKey(type))
            {
                return typeToNameMapping[type];
            }
            else
            {
                // Reached only for values not declared in the enum, such as a cast integer.
                return string.Empty;
            }
        }
    }
}
