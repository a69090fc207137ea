// Imported by Modules/Table/RailHider.cs, which uses none of its types.
namespace Assets.Scripts.Common.Signals { }
