// Imported by Modules/QuickOffer/ShowQuickGalsaroOfferCommand.cs, Modules/Table/Commands/Multiplayer/MapMulitplayerTableSoundsCommand.cs, Modules/Table/Commands/Multiplayer/BuyCueCommand.cs, App/Payments/NativeShopService.cs, which use none of its types.
namespace Assets.Scripts.Common.Extensions { }
