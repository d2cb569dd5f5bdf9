namespace Monetization.Services.TextProviders.Stripe
{
    /// <summary>
    /// Text providers for Stripe checkout texts for Super Sale Pack items of shopping cart.
    /// </summary>
    public static class StripeCheckoutSuperSalePackTextProviders
    {
        /// <summary>
        /// Gets text provider for unlimited subscription.
        /// </summary>
        public static IStripeCheckoutTextProvider Unlimited { get; }
              = new UnlimitedTextProvider();

        /// <summary>
        /// Text provider for unlimited subscription.
        /// </summary>
        public class UnlimitedTextProvider : StripeCheckoutTextProviderBase
        {
            /// <summary>
            /// Gets text of Stripe Checkout subscription title.
            /// </summary>
            public override string Title { get { return Resources.Monetization.StripeCheckoutSuperSalePackUnlimitedTitle; } }

            /// <summary>
            /// Gets text of Stripe Checkout description.
            /// </summary>
            public override string Description { get { return Resources.Monetization.StripeCheckoutSuperSalePackFeatures; } }

            /// <summary>
            /// Gets text of Stripe Checkout footer that is shown under payment button.
            /// </summary>
            public override string CheckoutFooter { get { return string.Empty; } }
        }
    }
}
