/*
 * Builds a contextual-commerce payment link for downloader and conversion offers. On each call a
 * new URI provider is made from the stored environment provider. The offer's product is mapped to
 * a store product id, and the payment carries the offer's total price, this instance's country and
 * the session GUID. For the two subscription products, the id also depends on the current
 * AdvancedCrossSaleSplitTest group.
 */
using System;
using Common.Tools;
using Monetization.Payments.DefaultPaymentUriProviders;
using SplitTesting;
using SplitTesting.Tests;

namespace Monetization.Payments
{
	public class FvdFastSpringContextualCommerceLinkGenerator : ILinkGenerator
	{
		private readonly string _country;
		private readonly IWebPaymentAnalyticsSender _webPaymentAnalyticsSender;
		private readonly IEnvironmentProvider _environmentProvider;

		public FvdFastSpringContextualCommerceLinkGenerator(string country, IWebPaymentAnalyticsSender webPaymentAnalyticsSender, IEnvironmentProvider environmentProvider)
		{
			_country = country;
			_webPaymentAnalyticsSender = webPaymentAnalyticsSender;
			_environmentProvider = environmentProvider;
		}

		public string GenerateLinkFor(IPaymentInfo paymentInfo)
		{
			// A new provider is created on every call from the environment provider, rather than
			// one being kept in a field.
			var uriProvider = new DirectContextualCommerceUriProvider(_environmentProvider);
			var payment = new DirectContextualCommercePayment(_webPaymentAnalyticsSender,
				paymentInfo.Offer.TotalPrice, uriProvider, GetProductId(paymentInfo.Offer.Product),
				_country);
			payment.SetPaymentSessionGuid(paymentInfo.PaymentSessionId);
			return payment.GenerateLink();
		}

		private static string GetProductId(Products product)
		{
			switch (product)
			{
				// The three sale products share a single id, so a link alone does not tell which
				// of them was bought.
				case Products.FvdLongPeriodSale:
				case Products.FvdShortPeriodSale:
				case Products.FvdPremiumPackSale:
					return "premiumpacksale";
				case Products.FvdLongPeriod:
					return "dravotovideodownloaderpremiumpackunlimited";
				case Products.FvdShortPeriod:
					return "dravotovideodownloaderpremiumpack1year";
				case Products.FacLongPeriod:
					return "premiumconversionunlimited";
				case Products.FacShortPeriod:
					return "premiumconversion1year";
				case Products.FvdLongPeriodWithPromotion:
					return "fvdpremiumpackunlimited";
				case Products.FvdShortPeriodWithPromotion:
					return "fvdpremiumpack1year";
				case Products.FvdPremiumPack:
					return "fvdpremiumpack";
				case Products.FvdPremiumOneMonthRemoveBranding:
					return "dravotovideodownloaderremovebranding1month";
				case Products.FvdPremiumOneMonth:
					return "dravotovideodownloaderpremiumpack1month";
				case Products.FvdPremiumPackSubscription1Month:
					// The split-test group is read again on every call. Only the Enabled group
					// gets the with-promotion id; any other group gets the plain id. The same
					// product can therefore yield different ids if the group changes between
					// calls.
					if (SplitTests.GetSplitTestGroupFor<AdvancedCrossSaleSplitTest>() == AdvancedCrossSaleSplitTest.Groups.Enabled)
					{
						return "fvd-premium-pack-subscription-1-month-with-promotion";
					}
					return "fvd-premium-pack-subscription-1-month";
				// Same split-test rule as the 1-month subscription, applied to the 6-month
				// product.
				case Products.FvdPremiumPackSubscription6Months:
					if (SplitTests.GetSplitTestGroupFor<AdvancedCrossSaleSplitTest>() == AdvancedCrossSaleSplitTest.Groups.Enabled)
					{
						return "fvd-premium-pack-subscription-6-months-with-promotion";
					}
					return "fvd-premium-pack-subscription-6-months";
				// Unknown gets InvalidOperationException, while any value not listed here, such as
				// every Fvc converter product, gets ArgumentOutOfRangeException.
				case Products.Unknown:
					throw new InvalidOperationException("Unknown product");
				default:
					throw new ArgumentOutOfRangeException();
			}
		}
	}
}
