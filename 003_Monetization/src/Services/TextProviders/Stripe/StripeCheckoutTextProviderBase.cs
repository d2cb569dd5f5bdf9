namespace Monetization.Services.TextProviders.Stripe
{
    /// <summary>
    /// Base implementation of <see cref="IStripeCheckoutTextProvider"/>.
    /// </summary>
    public abstract class StripeCheckoutTextProviderBase : IStripeCheckoutTextProvider
    {
        /// <summary>
        /// Gets text of Stripe Checkout subscription title.
        /// </summary>
        public abstract string Title { get; }

        /// <summary>
        /// Gets text of Stripe Checkout description.
        /// </summary>
        public abstract string Description { get; }

        /// <summary>
        /// Gets text of Stripe Checkout footer that is shown under payment button.
        /// </summary>
        public abstract string CheckoutFooter { get; }

        /// <summary>
        /// Gets text of Stripe Checkout error notification.
        /// </summary>
        public string ErrorPopupText { get; }
            = Resources.Monetization.StripeCheckoutFailMessageBox;

        /// <summary>
        /// Gets text of Stripe Checkout success notification.
        /// </summary>
        public string SuccessPopupText { get; }
            = Resources.Monetization.StripeCheckoutSuccessMessageBox;

        /// <summary>
        /// Gets text of Stripe Checkout loading notification.
        /// </summary>
        public string LoadingPopupText { get; }
            = Resources.Monetization.StripeCheckoutLoadingMessageBox;
    }
}
