// Imported by Modules/Cup/CupConnectionController.cs, which uses none of its types.
namespace Assets.Scripts.Billiards.App.Logic.Commands { }
