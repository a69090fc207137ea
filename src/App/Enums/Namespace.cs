// Imported by App/Commands/ParsePlayerInfoCommand.cs, which uses none of its types.
namespace Assets.Scripts.Billiards.App.Enums { }
