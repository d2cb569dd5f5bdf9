using Monetization.Payments;


namespace Monetization.ViewModels
{
    /// <summary>
    /// One view model per payment info; the cart interface has no member to change the payment.
    /// </summary>
    public interface IStripeShoppingCartViewModelFactory
    {
        /// <summary> Creates Stripe shopping cart view model for particular <paramref name="paymentInfo"/> </summary>
        IShoppingCartViewModel CreateViewModel(IPaymentInfo paymentInfo);
    }
}
