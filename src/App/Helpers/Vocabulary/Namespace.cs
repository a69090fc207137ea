// Imported by Modules/Table/Notifications/OnTableNotificationsController.cs, which uses none of its types.
namespace Assets.Scripts.Billiards.App.Helpers.Vocabulary { }
