// Imported by App/Analytics/Helper/AnalyticsStatusHelper.cs (with its parent namespace), which uses none of its types.
namespace Assets.Scripts.Billiards.Modules.Matching.Models { }
