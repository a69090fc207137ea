// Imported by App/Analytics/Helper/AnalyticsStatusHelper.cs and App/Commands/GuestConvertToFb/*, which use none of its types.
namespace Assets.Scripts.Billiards.Modules.Lobby.MessageBox { }
