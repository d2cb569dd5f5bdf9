/*
 * Pairs an offer with its payment session id. The constructor sets both once, and they are
 * read-only afterwards.
 */
using System;

namespace Monetization.Payments
{
    public class PaymentInfo : IPaymentInfo
    {
        public PaymentInfo(Guid paymentSessionId, IOffer offer)
        {
            PaymentSessionId = paymentSessionId;
            Offer = offer;
        }

        public IOffer Offer { get; }
        public Guid PaymentSessionId { get; }
    }
}
