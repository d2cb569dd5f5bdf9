/*
 * Produces the three premium-pack offers for the downloader. All of them are priced from one
 * subscription price provider and use the currency read once when the factory was built. The
 * 1-month and 6-month products become SubscriptionOffers, and the unlimited one is a plain Offer
 * for FvdLongPeriod. The contextual-commerce link generator later turns these products into store
 * ids.
 */
using DravotoCommon.Payment;
using Monetization.Payments.PriceProvidersInterfaces;

namespace Monetization.Payments
{
	public class FvdPackOffersFactory : IFvdPackOffersFactory
	{
		private readonly Currency _currency;

		public FvdPackOffersFactory(IOfferCurrencyProvider offerCurrencyProvider)
		{
			// The currency is read only here; later calls reuse this value and never ask the
			// currency provider again.
			_currency = offerCurrencyProvider.GetCurrency();
		}

		public System.Collections.Generic.IEnumerable<IOffer> GetPremiumPackOffers(ISubscriptionPricesProvider subscriptionPricesProvider)
		{
			var shortPeriodOffer = new SubscriptionOffer(
				subscriptionPricesProvider.GetShortPeriodPrice(),
				Products.FvdPremiumPackSubscription1Month,
				PackType.Fvd_Premium,
				OfferType.SecondStep,
				_currency);

			var longPeriodOffer = new SubscriptionOffer(
				subscriptionPricesProvider.GetLongPeriodPrice(),
				Products.FvdPremiumPackSubscription6Months,
				PackType.Fvd_Premium,
				OfferType.LifetimeOffer,
				_currency);

			var unlimitedPeriodOffer = new Offer(
				subscriptionPricesProvider.GetUnlimitedPeriodPrice(),
				Products.FvdLongPeriod,
				PackType.Fvd_Premium,
				OfferType.Standard,
				_currency);

			// The order is fixed: short subscription, long subscription, then unlimited.
			return new IOffer[]
			{
				shortPeriodOffer,
				longPeriodOffer,
				unlimitedPeriodOffer
			};
		}
	}
}
