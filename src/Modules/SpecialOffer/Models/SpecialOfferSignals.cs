/*
 * StrangeIoC signals, one per kind of offer action, that pass an offer along; four of them also
 * carry a Texture2D, and the ads signal carries the offer alone.
 */
using Assets.Scripts.Billiards.Modules.SpecialOffer.Data;
using strange.extensions.signal.impl;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.SpecialOffer.Models
{
	public class PrepareBuyItemSpecialOfferSignal : Signal<SpecialOfferData, Texture2D> { }
	public class PrepareAddItemSpecialOfferSignal : Signal<SpecialOfferData, Texture2D> { }
	public class PrepareOpenUrlSpecialOfferSignal : Signal<SpecialOfferData, Texture2D> { }
	public class PrepareDisplayMessageSpecialOfferSignal : Signal<SpecialOfferData, Texture2D> { }
	public class PrepareShowAdsSpecialOfferSignal : Signal<SpecialOfferData> { }
}
