// Imported by App/Analytics/Helper/AnalyticsEventHelper.cs, App/Analytics/Helper/AnalyticsStatusHelper.cs, which use none of its types.
namespace Assets.Scripts.Billiards.Modules.PlayerShared.Helpers { }
