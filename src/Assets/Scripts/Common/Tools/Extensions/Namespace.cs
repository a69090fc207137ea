// Imported by App/Analytics/Helper/AnalyticsStatusHelper.cs, which uses none of its types.
namespace Assets.Scripts.Common.Tools.Extensions { }
