// Imported by InitializerSingelPlayer.cs, which uses none of its types.
namespace Assets.Scripts.Billiards.Modules.Table.Views { }
