// Imported by App/Services/LoginService/GooglePlusLoginService.cs, App/Services/GamestateService.cs, which use none of its types.
namespace Assets.Scripts.Common.Managers { }
