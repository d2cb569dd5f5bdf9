using System;

namespace Monetization.Payments
{
    /// <summary>
    /// One payment: the offer bought and the session it is paid in.
    /// </summary>
    public interface IPaymentInfo
    {
        IOffer Offer { get; }
        Guid PaymentSessionId { get; }
    }
}
