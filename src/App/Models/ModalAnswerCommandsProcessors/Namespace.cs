// Imported by Modules/Table/Commands/Shared/TableConnectionIssueCommand.cs, which uses none of its types.
namespace Assets.Scripts.Billiards.App.Models.ModalAnswerCommandsProcessors { }
