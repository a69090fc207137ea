// Imported by App/Payments/NativeShopService.cs, which uses none of its types.
namespace Assets.Scripts.Billiards.Modules.BootScene.Models { }
