// Imported by Modules/Notifications/LobbyNotificationManagerModel.cs, which uses none of its types.
namespace Assets.Scripts.Common.Dialog { }
