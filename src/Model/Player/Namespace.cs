// Imported by Modules/Shop/CueShop/CueActionBox.cs, which uses none of its types.
namespace Assets.Scripts.Billiards.Model.Player { }
