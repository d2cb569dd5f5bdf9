/*
 * Builds the converter's pack offers, one method per pack type, from price providers. Each method
 * casts its provider to extra interfaces to get crossed-out, trial and add-on prices. Each
 * multi-offer method returns three offers in a fixed order: a short-period subscription, then a
 * trial or a long-period subscription, then a standard unlimited Offer, which usually carries
 * three add-on items. The single-offer methods for the exit, super-sale and discount cases pass 0
 * as the crossed-out price. Every offer uses the currency read once in the constructor.
 */
using DravotoCommon.Payment;
using Monetization.Payments.PriceProvidersInterfaces;

namespace Monetization.Payments
{
	public class PackOffersFactoryWithTrial : IPackOffersFactory
	{
		/// <summary>
		/// Read once in the constructor and never re-read; every offer this instance returns uses
		/// it.
		/// </summary>
		private readonly Currency _currency;

		public PackOffersFactoryWithTrial(IOfferCurrencyProvider offerCurrencyProvider)
		{
			_currency = offerCurrencyProvider.GetCurrency();
		}

		/// <summary>
		/// Format-converter pack. The provider must also implement
		/// ICrossedOutSubscriptionPricesProvider, ICrossedOutTrialPricesProvider,
		/// ITrialPricesProvider and IAdditionalItemPriceProvider, otherwise one of the explicit
		/// casts throws InvalidCastException.
		/// </summary>
		public System.Collections.Generic.IEnumerable<IOffer> GetWebPackOffers(ISubscriptionPricesProvider subscriptionPricesProvider)
		{
			// These three casts run before any offer is built, so a provider missing one of these
			// interfaces fails here. The add-on cast runs later, after two offers already exist.
			var crossedOutShortPeriodPriceWebPackProvider = (ICrossedOutSubscriptionPricesProvider)subscriptionPricesProvider;
			var crossedOutTrialPriceWebPackProvider = (ICrossedOutTrialPricesProvider)subscriptionPricesProvider;
			var trialPriceWebPackProvider = (ITrialPricesProvider)subscriptionPricesProvider;

			// Promo short-period subscription. The first price comes from
			// GetInitialShortPeriodPrice, the crossed-out price from the crossed-out view, and
			// GetShortPeriodPrice is passed last.
			var firstOffer = new SubscriptionOffer(
				subscriptionPricesProvider.GetInitialShortPeriodPrice(),
				Products.FvcShortPeriod,
				PackType.FormatConverter,
				OfferType.Promo,
				_currency,
				null,
				crossedOutShortPeriodPriceWebPackProvider.GetCrossedOutShortPeriodPrice(),
				subscriptionPricesProvider.GetShortPeriodPrice());

			// The trial subscription fills the same argument positions, taking its prices from the
			// trial and crossed-out trial views of the same provider.
			var trialOffer = new SubscriptionOffer(
				trialPriceWebPackProvider.GetInitialTrialPeriodPrice(),
				Products.FvcTrialPeriod,
				PackType.FormatConverter,
				OfferType.Trial,
				_currency,
				null,
				crossedOutTrialPriceWebPackProvider.GetCrossedOutTrialPeriodPrice(),
				trialPriceWebPackProvider.GetTrialPeriodPrice());

			// Built once and attached only to the unlimited offer; the two subscriptions get no
			// add-ons.
			var additionalItems = GetAdditionalItems((IAdditionalItemPriceProvider)subscriptionPricesProvider);

			// The crossed-out unlimited price comes from the same crossed-out cast that supplied
			// the short-period one.
			var secondOffer = new Offer(
				subscriptionPricesProvider.GetUnlimitedPeriodPrice(),
				Products.FvcUnlimitedPeriod,
				PackType.FormatConverter,
				OfferType.Standard,
				_currency,
				null,
				crossedOutShortPeriodPriceWebPackProvider.GetCrossedOutUnlimitedPeriodPrice(),
				additionalItems
				);

			// Returned in the order promo, trial, unlimited.
			return new IOffer[] { firstOffer, trialOffer, secondOffer };
		}

		/// <summary>
		/// Gold pack. It has the same shape and needs the same four extra interfaces as
		/// GetWebPackOffers, but uses the Gold products and PackType.GoldPack.
		/// </summary>
		public System.Collections.Generic.IEnumerable<IOffer> GetGoldPackOffers(ISubscriptionPricesProvider subscriptionPricesProvider)
		{
			var crossedOutShortPeriodPriceGoldPackProvider = (ICrossedOutSubscriptionPricesProvider)subscriptionPricesProvider;
			var crossedOutTrialPriceGoldPackProvider = (ICrossedOutTrialPricesProvider)subscriptionPricesProvider;
			var trialPriceGoldPackProvider = (ITrialPricesProvider)subscriptionPricesProvider;

			var firstOffer = new SubscriptionOffer(
				subscriptionPricesProvider.GetInitialShortPeriodPrice(),
				Products.FvcShortPeriodGold,
				PackType.GoldPack,
				OfferType.Promo,
				_currency,
				null,
				crossedOutShortPeriodPriceGoldPackProvider.GetCrossedOutShortPeriodPrice(),
				subscriptionPricesProvider.GetShortPeriodPrice());

			var trialOffer = new SubscriptionOffer(
				trialPriceGoldPackProvider.GetInitialTrialPeriodPrice(),
				Products.FvcTrialPeriodGold,
				PackType.GoldPack,
				OfferType.Trial,
				_currency,
				null,
				crossedOutTrialPriceGoldPackProvider.GetCrossedOutTrialPeriodPrice(),
				trialPriceGoldPackProvider.GetTrialPeriodPrice());

			// As in the other trial packs, this cast can still throw after both subscription
			// offers have been created.
			var additionalItems = GetAdditionalItems((IAdditionalItemPriceProvider)subscriptionPricesProvider);

			var secondOffer = new Offer(
				subscriptionPricesProvider.GetUnlimitedPeriodPrice(),
				Products.FvcUnlimitedPeriodGold,
				PackType.GoldPack,
				OfferType.Standard,
				_currency,
				null,
				crossedOutShortPeriodPriceGoldPackProvider.GetCrossedOutUnlimitedPeriodPrice(),
				additionalItems
				);

			return new IOffer[] { firstOffer, trialOffer, secondOffer };
		}

		/// <summary>
		/// Mega pack with no trial. Only the crossed-out and additional-item casts are needed, and
		/// the middle offer is a long-period subscription instead.
		/// </summary>
		public System.Collections.Generic.IEnumerable<IOffer> GetMegaPackOffers(ISubscriptionPricesProvider subscriptionPricesProvider)
		{
			var crossedOutShortPeriodPriceMegaPackProvider = (ICrossedOutSubscriptionPricesProvider)subscriptionPricesProvider;

			// Here the short-period offer is SecondStep rather than Promo, and the long-period
			// offer below is LifetimeOffer.
			var firstOffer = new SubscriptionOffer(
				subscriptionPricesProvider.GetInitialShortPeriodPrice(),
				Products.FvcShortPeriodMega,
				PackType.MegaPack,
				OfferType.SecondStep,
				_currency,
				null,
				crossedOutShortPeriodPriceMegaPackProvider.GetCrossedOutShortPeriodPrice(),
				subscriptionPricesProvider.GetShortPeriodPrice());

			// Uses GetInitialLongPeriodPrice, GetCrossedOutLongPeriodPrice and GetLongPeriodPrice
			// in the same positions as the short-period prices.
			var secondOffer = new SubscriptionOffer(
				subscriptionPricesProvider.GetInitialLongPeriodPrice(),
				Products.FvcLongPeriodMega,
				PackType.MegaPack,
				OfferType.LifetimeOffer,
				_currency,
				null,
				crossedOutShortPeriodPriceMegaPackProvider.GetCrossedOutLongPeriodPrice(),
				subscriptionPricesProvider.GetLongPeriodPrice());

			var additionalItems = GetAdditionalItems((IAdditionalItemPriceProvider)subscriptionPricesProvider);

			var thirdOffer = new Offer(
				subscriptionPricesProvider.GetUnlimitedPeriodPrice(),
				Products.FvcUnlimitedPeriodMega,
				PackType.MegaPack,
				OfferType.Standard,
				_currency,
				null,
				crossedOutShortPeriodPriceMegaPackProvider.GetCrossedOutUnlimitedPeriodPrice(),
				additionalItems
				);

			return new IOffer[] { firstOffer, secondOffer, thirdOffer };
		}

		/// <summary>
		/// Same shape as the Mega pack, but the offer types are Promo then SecondStep. The
		/// unlimited offer has no add-on items, so apart from the base interface the provider only
		/// needs ICrossedOutSubscriptionPricesProvider.
		/// </summary>
		public System.Collections.Generic.IEnumerable<IOffer> GetMegaPackEverywhereOffers(ISubscriptionPricesProvider subscriptionPricesProvider)
		{
			var crossedOutShortPeriodPriceMegaPackEverywhereProvider = (ICrossedOutSubscriptionPricesProvider)subscriptionPricesProvider;

			// FvcShortPeriodMegaEverywhere here and FvcLongPeriodMegaEverywhere below are swapped
			// for their WithPromotion products by FvcFastSpringLinkGenerator when a link is built.
			var firstOffer = new SubscriptionOffer(
				subscriptionPricesProvider.GetInitialShortPeriodPrice(),
				Products.FvcShortPeriodMegaEverywhere,
				PackType.MegaPack,
				OfferType.Promo,
				_currency,
				null,
				crossedOutShortPeriodPriceMegaPackEverywhereProvider.GetCrossedOutShortPeriodPrice(),
				subscriptionPricesProvider.GetShortPeriodPrice());

			var secondOffer = new SubscriptionOffer(
				subscriptionPricesProvider.GetInitialLongPeriodPrice(),
				Products.FvcLongPeriodMegaEverywhere,
				PackType.MegaPack,
				OfferType.SecondStep,
				_currency,
				null,
				crossedOutShortPeriodPriceMegaPackEverywhereProvider.GetCrossedOutLongPeriodPrice(),
				subscriptionPricesProvider.GetLongPeriodPrice());

			// Called with seven arguments, leaving out the add-on items that every other unlimited
			// offer in this class passes.
			var thirdOffer = new Offer(
				subscriptionPricesProvider.GetUnlimitedPeriodPrice(),
				Products.FvcUnlimitedPeriodMegaEverywhere,
				PackType.MegaPack,
				OfferType.Standard,
				_currency,
				null,
				crossedOutShortPeriodPriceMegaPackEverywhereProvider.GetCrossedOutUnlimitedPeriodPrice());

			return new IOffer[] { firstOffer, secondOffer, thirdOffer };
		}

		/// <summary>
		/// Mp3 pack. It matches the format-converter pack step for step and needs the same four
		/// extra interfaces, with the Mp3 products and PackType.Mp3Pack.
		/// </summary>
		public System.Collections.Generic.IEnumerable<IOffer> GetMp3PackOffers(ISubscriptionPricesProvider subscriptionPricesProvider)
		{
			var crossedOutShortPeriodPriceMp3PackProvider = (ICrossedOutSubscriptionPricesProvider)subscriptionPricesProvider;
			var crossedOutTrialPriceMp3PackProvider = (ICrossedOutTrialPricesProvider)subscriptionPricesProvider;
			var trialPriceMp3PackProvider = (ITrialPricesProvider)subscriptionPricesProvider;

			var firstOffer = new SubscriptionOffer(
				subscriptionPricesProvider.GetInitialShortPeriodPrice(),
				Products.FvcShortPeriodMp3,
				PackType.Mp3Pack,
				OfferType.Promo,
				_currency,
				null,
				crossedOutShortPeriodPriceMp3PackProvider.GetCrossedOutShortPeriodPrice(),
				subscriptionPricesProvider.GetShortPeriodPrice());

			var trialOffer = new SubscriptionOffer(
				trialPriceMp3PackProvider.GetInitialTrialPeriodPrice(),
				Products.FvcTrialPeriodMp3,
				PackType.Mp3Pack,
				OfferType.Trial,
				_currency,
				null,
				crossedOutTrialPriceMp3PackProvider.GetCrossedOutTrialPeriodPrice(),
				trialPriceMp3PackProvider.GetTrialPeriodPrice());

			var additionalItems = GetAdditionalItems((IAdditionalItemPriceProvider)subscriptionPricesProvider);

			var secondOffer = new Offer(
				subscriptionPricesProvider.GetUnlimitedPeriodPrice(),
				Products.FvcUnlimitedPeriodMp3,
				PackType.Mp3Pack,
				OfferType.Standard,
				_currency,
				null,
				crossedOutShortPeriodPriceMp3PackProvider.GetCrossedOutUnlimitedPeriodPrice(),
				additionalItems
				);

			return new IOffer[] { firstOffer, trialOffer, secondOffer };
		}

		/// <summary>
		/// Subtitles pack. The structure and required interfaces match the format-converter pack,
		/// with the Subtitles products and PackType.SubtitlesPack.
		/// </summary>
		public System.Collections.Generic.IEnumerable<IOffer> GetSubtitlesPackOffers(ISubscriptionPricesProvider subscriptionPricesProvider)
		{
			var crossedOutShortPeriodPriceSubtitlesPackProvider = (ICrossedOutSubscriptionPricesProvider)subscriptionPricesProvider;
			var crossedOutTrialPriceSubtitlesPackProvider = (ICrossedOutTrialPricesProvider)subscriptionPricesProvider;
			var trialPriceSubtitlesPackProvider = (ITrialPricesProvider)subscriptionPricesProvider;

			var firstOffer = new SubscriptionOffer(
				subscriptionPricesProvider.GetInitialShortPeriodPrice(),
				Products.FvcShortPeriodSubtitles,
				PackType.SubtitlesPack,
				OfferType.Promo,
				_currency,
				null,
				crossedOutShortPeriodPriceSubtitlesPackProvider.GetCrossedOutShortPeriodPrice(),
				subscriptionPricesProvider.GetShortPeriodPrice());

			var trialOffer = new SubscriptionOffer(
				trialPriceSubtitlesPackProvider.GetInitialTrialPeriodPrice(),
				Products.FvcTrialPeriodSubtitles,
				PackType.SubtitlesPack,
				OfferType.Trial,
				_currency,
				null,
				crossedOutTrialPriceSubtitlesPackProvider.GetCrossedOutTrialPeriodPrice(),
				trialPriceSubtitlesPackProvider.GetTrialPeriodPrice());

			var additionalItems = GetAdditionalItems((IAdditionalItemPriceProvider)subscriptionPricesProvider);

			var secondOffer = new Offer(
				subscriptionPricesProvider.GetUnlimitedPeriodPrice(),
				Products.FvcUnlimitedPeriodSubtitles,
				PackType.SubtitlesPack,
				OfferType.Standard,
				_currency,
				null,
				crossedOutShortPeriodPriceSubtitlesPackProvider.GetCrossedOutUnlimitedPeriodPrice(),
				additionalItems
				);

			return new IOffer[] { firstOffer, trialOffer, secondOffer };
		}

		/// <summary>
		/// SuperSpeed pack, built the same way as the format-converter pack from the SuperSpeed
		/// products and PackType.SuperSpeedPack.
		/// </summary>
		public System.Collections.Generic.IEnumerable<IOffer> GetSuperSpeedPackOffers(ISubscriptionPricesProvider subscriptionPricesProvider)
		{
			var crossedOutShortPeriodPriceSuperSpeedPackProvider = (ICrossedOutSubscriptionPricesProvider)subscriptionPricesProvider;
			var crossedOutTrialPriceSuperSpeedPackProvider = (ICrossedOutTrialPricesProvider)subscriptionPricesProvider;
			var trialPriceSuperSpeedPackProvider = (ITrialPricesProvider)subscriptionPricesProvider;

			var firstOffer = new SubscriptionOffer(
				subscriptionPricesProvider.GetInitialShortPeriodPrice(),
				Products.FvcShortPeriodSuperSpeed,
				PackType.SuperSpeedPack,
				OfferType.Promo,
				_currency,
				null,
				crossedOutShortPeriodPriceSuperSpeedPackProvider.GetCrossedOutShortPeriodPrice(),
				subscriptionPricesProvider.GetShortPeriodPrice());

			var trialOffer = new SubscriptionOffer(
				trialPriceSuperSpeedPackProvider.GetInitialTrialPeriodPrice(),
				Products.FvcTrialPeriodSuperSpeed,
				PackType.SuperSpeedPack,
				OfferType.Trial,
				_currency,
				null,
				crossedOutTrialPriceSuperSpeedPackProvider.GetCrossedOutTrialPeriodPrice(),
				trialPriceSuperSpeedPackProvider.GetTrialPeriodPrice());

			var additionalItems = GetAdditionalItems((IAdditionalItemPriceProvider)subscriptionPricesProvider);

			var secondOffer = new Offer(
				subscriptionPricesProvider.GetUnlimitedPeriodPrice(),
				Products.FvcUnlimitedPeriodSuperSpeed,
				PackType.SuperSpeedPack,
				OfferType.Standard,
				_currency,
				null,
				crossedOutShortPeriodPriceSuperSpeedPackProvider.GetCrossedOutUnlimitedPeriodPrice(),
				additionalItems
				);

			return new IOffer[] { firstOffer, trialOffer, secondOffer };
		}

		/// <summary>
		/// RemoveBranding pack, again following the format-converter pattern with its own products
		/// and PackType.RemoveBrandingPack.
		/// </summary>
		public System.Collections.Generic.IEnumerable<IOffer> GetRemoveBrandingPackOffers(ISubscriptionPricesProvider subscriptionPricesProvider)
		{
			var crossedOutShortPeriodPriceRemoveBrandingPackProvider = (ICrossedOutSubscriptionPricesProvider)subscriptionPricesProvider;
			var crossedOutTrialPriceRemoveBrandingPackProvider = (ICrossedOutTrialPricesProvider)subscriptionPricesProvider;
			var trialPriceRemoveBrandingPackProvider = (ITrialPricesProvider)subscriptionPricesProvider;

			var firstOffer = new SubscriptionOffer(
				subscriptionPricesProvider.GetInitialShortPeriodPrice(),
				Products.FvcShortPeriodRemoveBranding,
				PackType.RemoveBrandingPack,
				OfferType.Promo,
				_currency,
				null,
				crossedOutShortPeriodPriceRemoveBrandingPackProvider.GetCrossedOutShortPeriodPrice(),
				subscriptionPricesProvider.GetShortPeriodPrice());

			var trialOffer = new SubscriptionOffer(
				trialPriceRemoveBrandingPackProvider.GetInitialTrialPeriodPrice(),
				Products.FvcTrialPeriodRemoveBranding,
				PackType.RemoveBrandingPack,
				OfferType.Trial,
				_currency,
				null,
				crossedOutTrialPriceRemoveBrandingPackProvider.GetCrossedOutTrialPeriodPrice(),
				trialPriceRemoveBrandingPackProvider.GetTrialPeriodPrice());

			var additionalItems = GetAdditionalItems((IAdditionalItemPriceProvider)subscriptionPricesProvider);

			var secondOffer = new Offer(
				subscriptionPricesProvider.GetUnlimitedPeriodPrice(),
				Products.FvcUnlimitedPeriodRemoveBranding,
				PackType.RemoveBrandingPack,
				OfferType.Standard,
				_currency,
				null,
				crossedOutShortPeriodPriceRemoveBrandingPackProvider.GetCrossedOutUnlimitedPeriodPrice(),
				additionalItems
				);

			// Like every trial pack, it returns promo, trial, then unlimited with add-ons.
			return new IOffer[] { firstOffer, trialOffer, secondOffer };
		}

		/// <summary>
		/// Single standard unlimited offer for the exit case, tagged PackType.MegaPack. The
		/// provider must also implement IAdditionalItemPriceProvider.
		/// </summary>
		public IOffer GetPackThroughExitOffer(IUnlimitedPriceProvider exitOfferPriceProvider)
		{
			var additionalItems = GetAdditionalItems((IAdditionalItemPriceProvider)exitOfferPriceProvider);
			// The crossed-out price is the literal 0 here, not a value asked from a provider as in
			// the pack methods.
			return new Offer(exitOfferPriceProvider.GetUnlimitedPrice(), Products.FvcUnlimitedPeriodMegaExitOffer, PackType.MegaPack, OfferType.Standard, _currency, null, 0, additionalItems);
		}

		/// <summary>
		/// Same construction as the exit offer, but with the super-sale product and
		/// PackType.SuperSalePack.
		/// </summary>
		public IOffer GetSuperSalePackOffer(IUnlimitedPriceProvider superSalePriceProvider)
		{
			var additionalItems = GetAdditionalItems((IAdditionalItemPriceProvider)superSalePriceProvider);
			return new Offer(superSalePriceProvider.GetUnlimitedPrice(), Products.FvcUnlimitedPeriodSuperSale, PackType.SuperSalePack, OfferType.Standard, _currency, null, 0, additionalItems);
		}

		/// <summary>
		/// GetDiscountPrice is the only price, the crossed-out price is 0 and the type is Standard.
		/// The provider must also implement IAdditionalItemPriceProvider, or the cast throws.
		/// </summary>
		public IOffer GetDiscountWebPackOffer(IDiscountPriceProvider discountPriceProvider)
		{
			return new Offer(discountPriceProvider.GetDiscountPrice(), Products.FvcShortPeriodWithDiscount, PackType.FormatConverter, OfferType.Standard, _currency, null, 0, GetAdditionalItems((IAdditionalItemPriceProvider)discountPriceProvider));
		}

		/// <summary>
		/// Repeats the discount pattern for the Gold product and pack; like the other discount
		/// methods, it returns a single offer.
		/// </summary>
		public IOffer GetDiscountGoldPackOffers(IDiscountPriceProvider discountPriceProvider)
		{
			return new Offer(discountPriceProvider.GetDiscountPrice(), Products.FvcShortPeriodGoldWithDiscount, PackType.GoldPack, OfferType.Standard, _currency, null, 0, GetAdditionalItems((IAdditionalItemPriceProvider)discountPriceProvider));
		}

		/// <summary>
		/// Discount pattern for the Mp3 product and pack.
		/// </summary>
		public IOffer GetDiscountMp3PackOffers(IDiscountPriceProvider discountPriceProvider)
		{
			return new Offer(discountPriceProvider.GetDiscountPrice(), Products.FvcShortPeriodMp3WithDiscount, PackType.Mp3Pack, OfferType.Standard, _currency, null, 0, GetAdditionalItems((IAdditionalItemPriceProvider)discountPriceProvider));
		}

		/// <summary>
		/// Discount pattern for the Subtitles product and pack.
		/// </summary>
		public IOffer GetDiscountSubtitlesPackOffers(IDiscountPriceProvider discountPriceProvider)
		{
			return new Offer(discountPriceProvider.GetDiscountPrice(), Products.FvcShortPeriodSubtitlesWithDiscount, PackType.SubtitlesPack, OfferType.Standard, _currency, null, 0, GetAdditionalItems((IAdditionalItemPriceProvider)discountPriceProvider));
		}

		/// <summary>
		/// Discount pattern for the SuperSpeed product and pack.
		/// </summary>
		public IOffer GetDiscountSuperSpeedPackOffers(IDiscountPriceProvider discountPriceProvider)
		{
			return new Offer(discountPriceProvider.GetDiscountPrice(), Products.FvcShortPeriodSuperSpeedWithDiscount, PackType.SuperSpeedPack, OfferType.Standard, _currency, null, 0, GetAdditionalItems((IAdditionalItemPriceProvider)discountPriceProvider));
		}

		/// <summary>
		/// Discount pattern for the RemoveBranding product and pack.
		/// </summary>
		public IOffer GetDiscountRemoveBrandingPackOffers(IDiscountPriceProvider discountPriceProvider)
		{
			return new Offer(discountPriceProvider.GetDiscountPrice(), Products.FvcShortPeriodRemoveBrandingWithDiscount, PackType.RemoveBrandingPack, OfferType.Standard, _currency, null, 0, GetAdditionalItems((IAdditionalItemPriceProvider)discountPriceProvider));
		}

		/// <summary>
		/// Returns a new array on each call with three Standard add-ons: Converter, Downloader and
		/// Drs. Each add-on is priced by its own GetAdditionalItemPrice call, so the provider is
		/// asked three times. Example: if it returns 5 each time, the offer carries three items
		/// priced 5.
		/// </summary>
		private IAdditionalOfferItem[] GetAdditionalItems(IAdditionalItemPriceProvider priceProvider)
		{
			return new IAdditionalOfferItem[]
			{
				new AdditionalOfferItem(Products.Converter, OfferType.Standard, priceProvider.GetAdditionalItemPrice()),
				new AdditionalOfferItem(Products.Downloader, OfferType.Standard, priceProvider.GetAdditionalItemPrice()),
				new AdditionalOfferItem(Products.Drs, OfferType.Standard, priceProvider.GetAdditionalItemPrice()),
				};
		}
	}
}
