// Named by an alias in Modules/QuickOffer/ShowQuickGalsaroOfferCommand.cs, which uses none of its types.
namespace Assets.Scripts.Billiards.App.Analytics.EventSystem { }
