/*
 * Builds the offers shown for each pack. Every method is handed the price provider it prices from,
 * so a caller can price the same pack from different sources. Three kinds of provider split the
 * methods into groups.
 */
using System.Collections.Generic;
using Monetization.Payments.PriceProvidersInterfaces;

namespace Monetization.Payments
{
    public interface IPackOffersFactory
    {
        /// <summary>
        /// The eight per-pack methods take subscription prices and return a sequence of offers for
        /// each pack.
        /// </summary>
        IEnumerable<IOffer> GetWebPackOffers(ISubscriptionPricesProvider subscriptionPricesProvider);
        IEnumerable<IOffer> GetGoldPackOffers(ISubscriptionPricesProvider subscriptionPricesProvider);
        IEnumerable<IOffer> GetMegaPackOffers(ISubscriptionPricesProvider subscriptionPricesProvider);
        IEnumerable<IOffer> GetMegaPackEverywhereOffers(ISubscriptionPricesProvider subscriptionPricesProvider);
        IEnumerable<IOffer> GetMp3PackOffers(ISubscriptionPricesProvider subscriptionPricesProvider);
        IEnumerable<IOffer> GetSubtitlesPackOffers(ISubscriptionPricesProvider subscriptionPricesProvider);
        IEnumerable<IOffer> GetSuperSpeedPackOffers(ISubscriptionPricesProvider subscriptionPricesProvider);
        IEnumerable<IOffer> GetRemoveBrandingPackOffers(ISubscriptionPricesProvider subscriptionPricesProvider);

        /// <summary>
        /// The exit and super sale offers are priced by an unlimited price provider, and each
        /// returns a single offer.
        /// </summary>
        IOffer GetPackThroughExitOffer(IUnlimitedPriceProvider exitOfferPriceProvider);
        IOffer GetSuperSalePackOffer(IUnlimitedPriceProvider superSalePriceProvider);

        /// <summary>
        /// Every discount method returns one IOffer, including the methods whose names end in
        /// Offers.
        /// </summary>
        IOffer GetDiscountWebPackOffer(IDiscountPriceProvider discountPriceProvider);
        IOffer GetDiscountGoldPackOffers(IDiscountPriceProvider discountPriceProvider);
        IOffer GetDiscountMp3PackOffers(IDiscountPriceProvider discountPriceProvider);
        IOffer GetDiscountSubtitlesPackOffers(IDiscountPriceProvider discountPriceProvider);
        IOffer GetDiscountSuperSpeedPackOffers(IDiscountPriceProvider discountPriceProvider);
        IOffer GetDiscountRemoveBrandingPackOffers(IDiscountPriceProvider discountPriceProvider);
    }
}
