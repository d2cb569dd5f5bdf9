/*
 * Follows the same flow as the one-step generator, but builds the payment with the two-step
 * factory method. Its product ids carry an extra suffix, so for each of the two products the id
 * differs from the one the one-step generator sends.
 */
using System;
using DravotoCommon.Payment;

namespace Monetization.Payments
{
	public class FacFastspringWithPaypalLinkGenerator : ILinkGenerator
	{
		public string GenerateLinkFor(IPaymentInfo paymentInfo)
		{
			var purchase = FastSpringPayment.CreateTwoStepTestStorePayment(
				GetProductId(paymentInfo.Offer.Product),
				null,
				paymentInfo.Offer.TotalPrice,
				paymentInfo.PaymentSessionId.ToString(),
				paymentInfo.Offer.Currency.ToCurrencyCode()
			);
			// The session id reaches the payment twice: as a string in the factory call above, and
			// as a Guid here.
			purchase.SetPaymentSessionGuid(paymentInfo.PaymentSessionId);
			return purchase.GenerateLink();
		}

		private static string GetProductId(Products product)
		{
			switch (product)
			{
				case Products.FacUnlimitedPeriod:
					return "dravotoaudioconverterinfinitepackunlimitedppt";
				case Products.FacYearPeriod:
					return "dravotoaudioconverterinfinitepack1yearppt";
				case Products.Unknown:
					throw new InvalidOperationException("Unknown product");
				default:
					throw new ArgumentOutOfRangeException();
			}
		}
	}
}
