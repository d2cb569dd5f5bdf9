namespace Monetization.Payments
{
    /// <summary>
    /// Turns a payment into the address of its checkout.
    /// </summary>
    public interface ILinkGenerator
    {
        string GenerateLinkFor(IPaymentInfo paymentInfo);
    }
}
