/*
 * Turns a payment session into a purchase link. The offer's product is mapped to a fixed store
 * product id, and that id, the offer's total price, its currency code and the session id go into a
 * one-step payment whose generated link is returned.
 */
using System;
using DravotoCommon.Payment;

namespace Monetization.Payments
{
	public class FacFastSpringLinkGenerator : ILinkGenerator
	{
		public string GenerateLinkFor(IPaymentInfo paymentInfo)
		{
			var purchase = FastSpringPayment.CreateOneStepPayment(
				GetProductId(paymentInfo.Offer.Product),
				null,
				paymentInfo.Offer.TotalPrice,
				paymentInfo.PaymentSessionId.ToString(),
				paymentInfo.Offer.Currency.ToCurrencyCode()
			);
			purchase.SetPaymentSessionGuid(paymentInfo.PaymentSessionId);
			return purchase.GenerateLink();
		}

		private static string GetProductId(Products product)
		{
			switch (product)
			{
				case Products.FacUnlimitedPeriod:
					return "dravotoaudioconverterinfinitepackunlimited";
				case Products.FacYearPeriod:
					return "dravotoaudioconverterinfinitepack1year";
				// Unknown throws InvalidOperationException, and any other product not listed here
				// throws ArgumentOutOfRangeException, so only the two Fac products can produce a
				// link.
				case Products.Unknown:
					throw new InvalidOperationException("Unknown product");
				default:
					throw new ArgumentOutOfRangeException();
			}
		}
	}
}
