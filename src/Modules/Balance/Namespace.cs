// Imported by Modules/QuickOffer/ShowQuickGalsaroOfferCommand.cs, which uses none of its types.
namespace Assets.Scripts.Billiards.Modules.Balance { }
