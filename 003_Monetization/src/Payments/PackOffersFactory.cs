/*
 * Builds the offer lists for each pack from price providers. Each pack method returns three offers
 * in a fixed order: a short-period subscription, a long-period subscription and a lifetime offer.
 * The single-offer methods each return one lifetime offer, for the exit, super-sale and discount
 * cases. Prices are not cached, so every call asks the given provider again and a provider whose
 * prices change gives different offers next time. The provider passed in must also implement the
 * crossed-out and add-on price interfaces the methods cast to, since the explicit casts throw
 * InvalidCastException otherwise.
 */
using System.Collections.Generic;
using Monetization.Payments.PriceProvidersInterfaces;

namespace Monetization.Payments
{
    public class PackOffersFactory : IPackOffersFactory
    {
        /// <summary>
        /// Read once at construction and set on every offer this instance builds, so a later change
        /// in the currency provider is not seen by an existing factory.
        /// </summary>
        private readonly Currency _currency;

        /// <summary>
        /// GetCurrency is called immediately, so the currency provider must be able to answer when
        /// the factory is created, not only when offers are requested.
        /// </summary>
        public PackOffersFactory(IOfferCurrencyProvider offerCurrencyProvider)
        {
            _currency = offerCurrencyProvider.GetCurrency();
        }


        /// <summary>
        /// For each SubscriptionOffer the arguments run: first-period price, product, pack, offer
        /// type, currency, null, crossed-out price, then the regular period price. The lifetime
        /// Offer instead takes the unlimited price, its crossed-out price and the add-on items.
        /// </summary>
        public IEnumerable<IOffer> GetWebPackOffers(ISubscriptionPricesProvider subscriptionPricesProvider)
        {
            // The same provider object supplies the crossed-out prices. If it does not implement
            // ICrossedOutSubscriptionPricesProvider, the cast throws before any offer is built.
            var crossedOutSubscriptionPricesProvider = (ICrossedOutSubscriptionPricesProvider)subscriptionPricesProvider;
            // The short plan uses the Week offer type. For example, a provider returning an
            // initial short price of 0.95, a crossed-out short price of 2.00 and a short price of
            // 4.95 gives an offer holding 0.95, 2.00 and 4.95 in those argument positions.
            var offerForShortPeriodPlanFromWebPackPage  = new SubscriptionOffer(subscriptionPricesProvider.GetInitialShortPeriodPrice(), Products.WebPackOneWeekSub, PackType.Web, OfferType.Week, _currency, null, crossedOutSubscriptionPricesProvider.GetCrossedOutShortPeriodPrice(), subscriptionPricesProvider.GetShortPeriodPrice());
            // The long plan uses the Second one-month product with LongTrialSubscription and reads
            // the long-period counterparts of the same three prices.
            var offerForLongPeriodPlanFromWebPackPage = new SubscriptionOffer(subscriptionPricesProvider.GetInitialLongPeriodPrice(), Products.SecondWebPackOneMonthSub, PackType.Web, OfferType.LongTrialSubscription, _currency, null, crossedOutSubscriptionPricesProvider.GetCrossedOutLongPeriodPrice(), subscriptionPricesProvider.GetLongPeriodPrice());

            // The add-on array is built first because it is passed into the lifetime offer. This
            // is a second cast of the same provider and throws if IAdditionalItemPriceProvider is
            // not implemented.
            var additional = this.GetAdditionalItems((IAdditionalItemPriceProvider)subscriptionPricesProvider);
            var offerForLifetimePlanFromWebPackPage = new Offer(subscriptionPricesProvider.GetUnlimitedPeriodPrice(), Products.WebPackUnlimited, PackType.Web, OfferType.Permanent, _currency, null, crossedOutSubscriptionPricesProvider.GetCrossedOutUnlimitedPeriodPrice(), additional);
            // The result is a fixed three-element array in the order short, long, lifetime, and
            // every pack method here keeps that order.
            return new IOffer[] { offerForShortPeriodPlanFromWebPackPage, offerForLongPeriodPlanFromWebPackPage, offerForLifetimePlanFromWebPackPage };
        }

        /// <summary>
        /// Same shape as the web pack method, with only the Gold products and PackType.Gold
        /// changed.
        /// </summary>
        public IEnumerable<IOffer> GetGoldPackOffers(ISubscriptionPricesProvider subscriptionPricesProvider)
        {
            var crossedOutSubscriptionPricesProvider = (ICrossedOutSubscriptionPricesProvider)subscriptionPricesProvider;
            var offerForShortPeriodPlanFromGoldPackPage = new SubscriptionOffer(subscriptionPricesProvider.GetInitialShortPeriodPrice(), Products.GoldPackOneWeekSub, PackType.Gold, OfferType.Week, _currency, null, crossedOutSubscriptionPricesProvider.GetCrossedOutShortPeriodPrice(), subscriptionPricesProvider.GetShortPeriodPrice());
            var offerForLongPeriodPlanFromGoldPackPage = new SubscriptionOffer(subscriptionPricesProvider.GetInitialLongPeriodPrice(), Products.SecondGoldPackOneMonthSub, PackType.Gold, OfferType.LongTrialSubscription, _currency, null, crossedOutSubscriptionPricesProvider.GetCrossedOutLongPeriodPrice(), subscriptionPricesProvider.GetLongPeriodPrice());

            var additionalItems = this.GetAdditionalItems((IAdditionalItemPriceProvider)subscriptionPricesProvider);
            var offerForLifetimePlanFromGoldPackPage = new Offer(subscriptionPricesProvider.GetUnlimitedPeriodPrice(), Products.GoldPackUnlimited, PackType.Gold, OfferType.Permanent, _currency, null, crossedOutSubscriptionPricesProvider.GetCrossedOutUnlimitedPeriodPrice(), additionalItems);
            return new IOffer[]{offerForShortPeriodPlanFromGoldPackPage, offerForLongPeriodPlanFromGoldPackPage, offerForLifetimePlanFromGoldPackPage};
        }

        /// <summary>
        /// The offer types differ from the other packs here. The short plan is a one-month product
        /// typed LongTrialSubscription, and the long plan a six-month product typed
        /// SecondLongTrialSubscription, instead of Week and LongTrialSubscription.
        /// </summary>
        public IEnumerable<IOffer> GetMegaPackOffers(ISubscriptionPricesProvider subscriptionPricesProvider)
        {
            var crossedOutSubscriptionPricesProvider = (ICrossedOutSubscriptionPricesProvider)subscriptionPricesProvider;
            var offerForShortPeriodPlanFromMegaPackPage = new SubscriptionOffer(subscriptionPricesProvider.GetInitialShortPeriodPrice(), Products.MegaPackOneMonth, PackType.Mega, OfferType.LongTrialSubscription, _currency, null, crossedOutSubscriptionPricesProvider.GetCrossedOutShortPeriodPrice(), subscriptionPricesProvider.GetShortPeriodPrice());
            var offerForLongPeriodPlanFromMegaPackPage  = new SubscriptionOffer(subscriptionPricesProvider.GetInitialLongPeriodPrice(), Products.MegaPackSixMonths, PackType.Mega, OfferType.SecondLongTrialSubscription, _currency, null, crossedOutSubscriptionPricesProvider.GetCrossedOutLongPeriodPrice(), subscriptionPricesProvider.GetLongPeriodPrice());

            var additionalItems = this.GetAdditionalItems((IAdditionalItemPriceProvider)subscriptionPricesProvider);
            var offerForLifetimePlanFromMegaPackPage  = new Offer(subscriptionPricesProvider.GetUnlimitedPeriodPrice(), Products.MegaPackUnlimited, PackType.Mega, OfferType.Permanent, _currency, null, crossedOutSubscriptionPricesProvider.GetCrossedOutUnlimitedPeriodPrice(), additionalItems);
            return new IOffer[]{offerForShortPeriodPlanFromMegaPackPage, offerForLongPeriodPlanFromMegaPackPage, offerForLifetimePlanFromMegaPackPage};
        }

        /// <summary>
        /// The Everywhere variant keeps PackType.Mega but uses the Everywhere products with the
        /// Week and LongTrialSubscription types, matching the non-mega packs rather than
        /// GetMegaPackOffers.
        /// </summary>
        public IEnumerable<IOffer> GetMegaPackEverywhereOffers(ISubscriptionPricesProvider subscriptionPricesProvider)
        {
            var crossedOutSubscriptionPricesProvider = (ICrossedOutSubscriptionPricesProvider)subscriptionPricesProvider;
            var offerForShortPeriodPlanFromMegaPackEverywherePage = new SubscriptionOffer(subscriptionPricesProvider.GetInitialShortPeriodPrice(), Products.MegaPackOneMonthEverywhere, PackType.Mega, OfferType.Week, _currency, null, crossedOutSubscriptionPricesProvider.GetCrossedOutShortPeriodPrice(), subscriptionPricesProvider.GetShortPeriodPrice());
            var offerForLongPeriodPlanFromMegaPackEverywherePage = new SubscriptionOffer(subscriptionPricesProvider.GetInitialLongPeriodPrice(), Products.MegaPackSixMonthsEverywhere, PackType.Mega, OfferType.LongTrialSubscription, _currency, null, crossedOutSubscriptionPricesProvider.GetCrossedOutLongPeriodPrice(), subscriptionPricesProvider.GetLongPeriodPrice());

            var additionalItems = this.GetAdditionalItems((IAdditionalItemPriceProvider)subscriptionPricesProvider);
            var offerForLifetimePlanFromMegaPackEverywherePage  = new Offer(subscriptionPricesProvider.GetUnlimitedPeriodPrice(), Products.MegaPackUnlimitedEverywhere, PackType.Mega, OfferType.Permanent, _currency, null, crossedOutSubscriptionPricesProvider.GetCrossedOutUnlimitedPeriodPrice(), additionalItems);
            return new IOffer[]{offerForShortPeriodPlanFromMegaPackEverywherePage, offerForLongPeriodPlanFromMegaPackEverywherePage, offerForLifetimePlanFromMegaPackEverywherePage};
        }

        /// <summary>
        /// Built the same way as the web pack, with the Mp3 products and PackType.Mp3.
        /// </summary>
        public IEnumerable<IOffer> GetMp3PackOffers(ISubscriptionPricesProvider subscriptionPricesProvider)
        {
            var crossedOutSubscriptionPricesProvider = (ICrossedOutSubscriptionPricesProvider)subscriptionPricesProvider;
            var offerForShortPeriodPlanFromMp3PackPage = new SubscriptionOffer(subscriptionPricesProvider.GetInitialShortPeriodPrice(), Products.Mp3PackOneWeekSub, PackType.Mp3, OfferType.Week, _currency, null, crossedOutSubscriptionPricesProvider.GetCrossedOutShortPeriodPrice(), subscriptionPricesProvider.GetShortPeriodPrice());
            var offerForLongPeriodPlanFromMp3PackPage  = new SubscriptionOffer(subscriptionPricesProvider.GetInitialLongPeriodPrice(), Products.SecondMp3PackOneMonthSub, PackType.Mp3, OfferType.LongTrialSubscription, _currency, null, crossedOutSubscriptionPricesProvider.GetCrossedOutLongPeriodPrice(), subscriptionPricesProvider.GetLongPeriodPrice());

            var additionalItems = this.GetAdditionalItems((IAdditionalItemPriceProvider)subscriptionPricesProvider);
            var offerForLifetimePlanFromMp3PackPage  = new Offer(subscriptionPricesProvider.GetUnlimitedPeriodPrice(), Products.Mp3PackUnlimited, PackType.Mp3, OfferType.Permanent, _currency, null, crossedOutSubscriptionPricesProvider.GetCrossedOutUnlimitedPeriodPrice(), additionalItems);
            return new IOffer[]{offerForShortPeriodPlanFromMp3PackPage, offerForLongPeriodPlanFromMp3PackPage, offerForLifetimePlanFromMp3PackPage};
        }

        /// <summary>
        /// Built the same way as the web pack, with the Subtitles products and PackType.Subtitles.
        /// </summary>
        public IEnumerable<IOffer> GetSubtitlesPackOffers(ISubscriptionPricesProvider subscriptionPricesProvider)
        {
            var crossedOutSubscriptionPricesProvider = (ICrossedOutSubscriptionPricesProvider)subscriptionPricesProvider;
            var offerForShortPeriodPlanFromSubtitlesPackPage = new SubscriptionOffer(subscriptionPricesProvider.GetInitialShortPeriodPrice(), Products.SubtitlesPackOneWeekSub, PackType.Subtitles, OfferType.Week, _currency, null, crossedOutSubscriptionPricesProvider.GetCrossedOutShortPeriodPrice(), subscriptionPricesProvider.GetShortPeriodPrice());
            var offerForLongPeriodPlanFromSubtitlesPackPage  = new SubscriptionOffer(subscriptionPricesProvider.GetInitialLongPeriodPrice(), Products.SecondSubtitlesPackOneMonthSub, PackType.Subtitles, OfferType.LongTrialSubscription, _currency, null, crossedOutSubscriptionPricesProvider.GetCrossedOutLongPeriodPrice(), subscriptionPricesProvider.GetLongPeriodPrice());

            var additionalItems = this.GetAdditionalItems((IAdditionalItemPriceProvider)subscriptionPricesProvider);
            var offerForLifetimePlanFromSubtitlesPackPage  = new Offer(subscriptionPricesProvider.GetUnlimitedPeriodPrice(), Products.SubtitlesPackUnlimited, PackType.Subtitles, OfferType.Permanent, _currency, null, crossedOutSubscriptionPricesProvider.GetCrossedOutUnlimitedPeriodPrice(), additionalItems);
            return new IOffer[]{offerForShortPeriodPlanFromSubtitlesPackPage, offerForLongPeriodPlanFromSubtitlesPackPage, offerForLifetimePlanFromSubtitlesPackPage};
        }

        /// <summary>
        /// Built the same way as the web pack, with the SuperSpeed products and
        /// PackType.SuperSpeed.
        /// </summary>
        public IEnumerable<IOffer> GetSuperSpeedPackOffers(ISubscriptionPricesProvider subscriptionPricesProvider)
        {
            var crossedOutSubscriptionPricesProvider = (ICrossedOutSubscriptionPricesProvider)subscriptionPricesProvider;
            var offerForShortPeriodPlanFromSuperSpeedPackPage = new SubscriptionOffer(subscriptionPricesProvider.GetInitialShortPeriodPrice(), Products.SuperSpeedPackOneWeekSub, PackType.SuperSpeed, OfferType.Week, _currency, null, crossedOutSubscriptionPricesProvider.GetCrossedOutShortPeriodPrice(), subscriptionPricesProvider.GetShortPeriodPrice());
            var offerForLongPeriodPlanFromSuperSpeedPackPage  = new SubscriptionOffer(subscriptionPricesProvider.GetInitialLongPeriodPrice(), Products.SecondSuperSpeedPackOneMonthSub, PackType.SuperSpeed, OfferType.LongTrialSubscription, _currency, null, crossedOutSubscriptionPricesProvider.GetCrossedOutLongPeriodPrice(), subscriptionPricesProvider.GetLongPeriodPrice());

            var additionalItems = this.GetAdditionalItems((IAdditionalItemPriceProvider)subscriptionPricesProvider);
            var offerForLifetimePlanFromSuperSpeedPackPage  = new Offer(subscriptionPricesProvider.GetUnlimitedPeriodPrice(), Products.SuperSpeedPackUnlimited, PackType.SuperSpeed, OfferType.Permanent, _currency, null, crossedOutSubscriptionPricesProvider.GetCrossedOutUnlimitedPeriodPrice(), additionalItems);
            return new IOffer[]{offerForShortPeriodPlanFromSuperSpeedPackPage, offerForLongPeriodPlanFromSuperSpeedPackPage, offerForLifetimePlanFromSuperSpeedPackPage};
        }

        /// <summary>
        /// Built the same way as the web pack, with the RemoveBranding products and
        /// PackType.RemoveBranding.
        /// </summary>
        public IEnumerable<IOffer> GetRemoveBrandingPackOffers(ISubscriptionPricesProvider subscriptionPricesProvider)
        {
            var crossedOutSubscriptionPricesProvider = (ICrossedOutSubscriptionPricesProvider)subscriptionPricesProvider;
            var offerForShortPeriodPlanFromRemoveBrandingPackPage = new SubscriptionOffer(subscriptionPricesProvider.GetInitialShortPeriodPrice(), Products.RemoveBrandingPackOneWeekSub, PackType.RemoveBranding, OfferType.Week, _currency, null, crossedOutSubscriptionPricesProvider.GetCrossedOutShortPeriodPrice(), subscriptionPricesProvider.GetShortPeriodPrice());
            var offerForLongPeriodPlanFromRemoveBrandingPackPage  = new SubscriptionOffer(subscriptionPricesProvider.GetInitialLongPeriodPrice(), Products.SecondRemoveBrandingPackOneMonthSub, PackType.RemoveBranding, OfferType.LongTrialSubscription, _currency, null, crossedOutSubscriptionPricesProvider.GetCrossedOutLongPeriodPrice(), subscriptionPricesProvider.GetLongPeriodPrice());

            var additionalItems = this.GetAdditionalItems((IAdditionalItemPriceProvider)subscriptionPricesProvider);
            var offerForLifetimePlanFromRemoveBrandingPackPage  = new Offer(subscriptionPricesProvider.GetUnlimitedPeriodPrice(), Products.RemoveBrandingPackUnlimited, PackType.RemoveBranding, OfferType.Permanent, _currency, null, crossedOutSubscriptionPricesProvider.GetCrossedOutUnlimitedPeriodPrice(), additionalItems);
            return new IOffer[]{offerForShortPeriodPlanFromRemoveBrandingPackPage, offerForLongPeriodPlanFromRemoveBrandingPackPage, offerForLifetimePlanFromRemoveBrandingPackPage};
        }

        /// <summary>
        /// Takes only an unlimited-price provider and always yields the Mega pack exit-offer
        /// Everywhere product. It passes 0 where the pack methods pass a crossed-out price.
        /// </summary>
        public IOffer GetPackThroughExitOffer(IUnlimitedPriceProvider exitOfferPriceProvider)
        {
            // The unlimited-price provider must also implement IAdditionalItemPriceProvider, or
            // this cast throws before the offer is made.
            var additionalOfferItems = this.GetAdditionalItems((IAdditionalItemPriceProvider)exitOfferPriceProvider);
            return new Offer(exitOfferPriceProvider.GetUnlimitedPrice(), Products.MegaPackUnlimitedExitOfferEverywhere, PackType.Mega, OfferType.Permanent, _currency, null, 0, additionalOfferItems);
        }

        /// <summary>
        /// Not tied to any pack, so the offer carries PackType.Undefined. Like the exit offer, it
        /// passes 0 in the crossed-out position.
        /// </summary>
        public IOffer GetSuperSalePackOffer(IUnlimitedPriceProvider superSalePriceProvider)
        {
            var additionalItems = GetAdditionalItems((IAdditionalItemPriceProvider)superSalePriceProvider);
            return new Offer(superSalePriceProvider.GetUnlimitedPrice(), Products.SuperSalePack, PackType.Undefined, OfferType.Permanent, _currency, null, 0, additionalItems);
        }

        /// <summary>
        /// Discount offers take GetDiscountPrice as the offer price, the pack's UnlimitedSale
        /// product, the Permanent type and 0 as the crossed-out price. The provider is cast inline
        /// to IAdditionalItemPriceProvider for the add-ons.
        /// </summary>
        public IOffer GetDiscountWebPackOffer(IDiscountPriceProvider discountPriceProvider)
        {
            return new Offer(discountPriceProvider.GetDiscountPrice(), Products.WebPackUnlimitedSale, PackType.Web, OfferType.Permanent, _currency, null, 0, GetAdditionalItems((IAdditionalItemPriceProvider)discountPriceProvider));
        }

        /// <summary>
        /// Returns a single offer, built like the web discount offer with the Gold sale product.
        /// </summary>
        public IOffer GetDiscountGoldPackOffers(IDiscountPriceProvider discountPriceProvider)
        {
            return new Offer(discountPriceProvider.GetDiscountPrice(), Products.GoldPackUnlimitedSale, PackType.Gold, OfferType.Permanent, _currency, null, 0, GetAdditionalItems((IAdditionalItemPriceProvider)discountPriceProvider));
        }

        /// <summary>
        /// Single offer, built like the web discount offer with the Mp3 sale product.
        /// </summary>
        public IOffer GetDiscountMp3PackOffers(IDiscountPriceProvider discountPriceProvider)
        {
            return new Offer(discountPriceProvider.GetDiscountPrice(), Products.Mp3PackUnlimitedSale, PackType.Mp3, OfferType.Permanent, _currency, null, 0, GetAdditionalItems((IAdditionalItemPriceProvider)discountPriceProvider));
        }

        /// <summary>
        /// Single offer, built like the web discount offer with the Subtitles sale product.
        /// </summary>
        public IOffer GetDiscountSubtitlesPackOffers(IDiscountPriceProvider discountPriceProvider)
        {
            return new Offer(discountPriceProvider.GetDiscountPrice(), Products.SubtitlesPackUnlimitedSale, PackType.Subtitles, OfferType.Permanent, _currency, null, 0, GetAdditionalItems((IAdditionalItemPriceProvider)discountPriceProvider));
        }

        /// <summary>
        /// Single offer, built like the web discount offer with the SuperSpeed sale product.
        /// </summary>
        public IOffer GetDiscountSuperSpeedPackOffers(IDiscountPriceProvider discountPriceProvider)
        {
            return new Offer(discountPriceProvider.GetDiscountPrice(), Products.SuperSpeedPackUnlimitedSale, PackType.SuperSpeed, OfferType.Permanent, _currency, null, 0, GetAdditionalItems((IAdditionalItemPriceProvider)discountPriceProvider));
        }

        /// <summary>
        /// Single offer, built like the web discount offer with the RemoveBranding sale product.
        /// </summary>
        public IOffer GetDiscountRemoveBrandingPackOffers(IDiscountPriceProvider discountPriceProvider)
        {
            return new Offer(discountPriceProvider.GetDiscountPrice(), Products.RemoveBrandingPackUnlimitedSale, PackType.RemoveBranding, OfferType.Permanent, _currency, null, 0, GetAdditionalItems((IAdditionalItemPriceProvider)discountPriceProvider));
        }

        /// <summary>
        /// Every lifetime offer gets three Permanent add-on items. GetAdditionalItemPrice is called
        /// once per item, three calls in all, so the items share a price only if the provider
        /// returns the same value each time. For example, a provider that always returns 1.95 gives
        /// three items at 1.95.
        /// </summary>
        private IAdditionalOfferItem[] GetAdditionalItems(IAdditionalItemPriceProvider priceProvider)
        {
            return new IAdditionalOfferItem[]{new AdditionalOfferItem(Products.AdditionalKingLevel, OfferType.Permanent, priceProvider.GetAdditionalItemPrice()), 
                            new AdditionalOfferItem(Products.ConversionToMP3, OfferType.Permanent, priceProvider.GetAdditionalItemPrice()),
                            new AdditionalOfferItem(Products.AdditionalRemoveBranding, OfferType.Permanent, priceProvider.GetAdditionalItemPrice())};
        }
    }
}
