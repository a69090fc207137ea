// Imported by Modules/Table/Notifications/OnTableNotificationsController.cs, which uses none of its types.
namespace Tables.Buttons.Elements { }
