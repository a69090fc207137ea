// Imported by App/Commands/BackButtonPressedCommand.cs, which uses none of its types.
namespace Assets.Scripts.Billiards.Level { }
