/*
 * Builds a contextual-commerce payment link for converter offers. Four plain Mega Everywhere and
 * Gold products are first swapped for their WithPromotion versions. The chosen product is then
 * resolved to a canonical id and paired with the offer's total price and the session GUID.
 * Country, analytics sender and URI provider are set once in the constructor and shared by every
 * link this instance makes.
 */
using Common.Tools;
using Monetization.Payments.DefaultPaymentUriProviders;

namespace Monetization.Payments
{
	public class FvcFastSpringLinkGenerator : ILinkGenerator
	{
		private readonly string _country;
		private readonly IWebPaymentAnalyticsSender _webPaymentAnalyticsSender;
		private readonly IUriProvider _contextualCommerceUriProvider;

		public FvcFastSpringLinkGenerator(string country, IWebPaymentAnalyticsSender webPaymentAnalyticsSender, IUriProvider contextualCommerceUriProvider)
		{
			_country = country;
			_webPaymentAnalyticsSender = webPaymentAnalyticsSender;
			_contextualCommerceUriProvider = contextualCommerceUriProvider;
		}

		public string GenerateLinkFor(IPaymentInfo paymentInfo)
		{
			var product = paymentInfo.Offer.Product;
			// The checks run one after another on the same local. A product that matches none of
			// them, such as FvcUnlimitedPeriodGold, is looked up unchanged. Example:
			// FvcShortPeriodGold becomes FvcShortPeriodGoldWithPromotion before the canonical-id
			// lookup.
			if (product == Products.FvcLongPeriodMegaEverywhere)
			{
				product = Products.FvcLongPeriodMegaEverywhereWithPromotion;
			}
			if (product == Products.FvcShortPeriodMegaEverywhere)
			{
				product = Products.FvcShortPeriodMegaEverywhereWithPromotion;
			}
			if (product == Products.FvcLongPeriodGold)
			{
				product = Products.FvcLongPeriodGoldWithPromotion;
			}
			if (product == Products.FvcShortPeriodGold)
			{
				product = Products.FvcShortPeriodGoldWithPromotion;
			}

			// The canonical id comes from the swapped product, not from paymentInfo.Offer.Product,
			// so the promotion id is used even though the offer itself still names the plain
			// product.
			var payment = new DirectContextualCommercePayment(_webPaymentAnalyticsSender, paymentInfo.Offer.TotalPrice, _contextualCommerceUriProvider, OfferNameToCanonicalProductIdMapping.GetCanonicalProductId(product), _country);
			payment.SetPaymentSessionGuid(paymentInfo.PaymentSessionId);
			return payment.GenerateLink();
		}
	}
}
