using System;

namespace Monetization.Payments.DefaultPaymentUriProviders
{
    /// <summary>
    /// Gives the base address of a checkout.
    /// </summary>
    public interface IUriProvider
    {
        Uri GetUri();
    }
}
