// Imported by App/Commands/GetGameStateCommand.cs, which uses none of its types.
namespace Assets.Scripts.Personalization { }
