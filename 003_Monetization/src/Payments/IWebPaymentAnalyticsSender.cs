using System;

namespace Monetization.Payments
{
    /// <summary>
    /// Reports that a web checkout was opened for a payment session. Handed in by the program.
    /// </summary>
    public interface IWebPaymentAnalyticsSender
    {
        void Send(Guid paymentSessionId);
    }
}
