/*
 * Immutable pair of a notification id and an Ids string.
 */
namespace Assets.Scripts.Billiards.App.Controllers
{
    public class NotificationData
    {
        public readonly string NotificationId;
        public readonly string Ids;

        public NotificationData(string notificationId, string ids)
        {
            NotificationId = notificationId;
            Ids = ids;
        }
    }
}
