// Imported by App/Commands/GuestConvertToFb/FailConvertGuestToFbCommand.cs, which uses none of its types.
namespace Assets.Scripts.Billiards.App.Background.Signals { }
