namespace Monetization.Payments
{
    /// <summary>
    /// Opens the checkout of a payment. Handed in by the program.
    /// </summary>
    public interface IPaymentSystem
    {
        void Pay(IPaymentInfo paymentInfo);
    }
}
