// Imported (as Logic.Signals) by Modules/Cup/CupConnectionController.cs, which uses none of its types.
namespace Assets.Scripts.Billiards.Modules.Cup.Logic.Signals { }
