// Imported by App/Services/LoginService/GooglePlusLoginService.cs, App/Services/LoginService/FacebookLoginService.cs, which use none of its types.
namespace Assets.Scripts.Common.AnalyticsSignal { }
