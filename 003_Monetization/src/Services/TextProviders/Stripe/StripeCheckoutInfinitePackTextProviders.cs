namespace Monetization.Services.TextProviders.Stripe
{
    /// <summary>
    /// Text providers for Stripe checkout texts for Infinite Pack items of shopping cart.
    /// </summary>
    public static class StripeCheckoutInfinitePackTextProviders
    {
        /// <summary>
        /// Gets text provider for unlimited subscription.
        /// </summary>
        public static IStripeCheckoutTextProvider Unlimited { get; }
            = new UnlimitedTextProvider();

        /// <summary>
        /// Gets text provider for one year subscription.
        /// </summary>
        public static IStripeCheckoutTextProvider OneYear { get; }
           = new OneYearTextProvider();

        /// <summary>
        /// Text provider for unlimited subscription.
        /// </summary>
        public class UnlimitedTextProvider : StripeCheckoutTextProviderBase
        {
            /// <summary>
            /// Gets text of Stripe Checkout subscription title.
            /// </summary>
            public override string Title { get { return Resources.Monetization.StripeCheckoutInfinitePackUnlimitedTitle; } }

            /// <summary>
            /// Gets text of Stripe Checkout description.
            /// </summary>
            public override string Description { get { return string.Empty; } }

            /// <summary>
            /// Gets text of Stripe Checkout footer that is shown under payment button.
            /// </summary>
            public override string CheckoutFooter { get { return string.Empty; } }
        }

        /// <summary>
        /// Text provider for one year subscription.
        /// </summary>
        public class OneYearTextProvider : StripeCheckoutTextProviderBase
        {
            /// <summary>
            /// Gets text of Stripe Checkout subscription title.
            /// </summary>
            public override string Title { get { return Resources.Monetization.StripeCheckoutInfinitePackOneYearTitle; } }

            /// <summary>
            /// Gets text of Stripe Checkout description.
            /// </summary>
            public override string Description { get { return string.Empty; } }

            /// <summary>
            /// Gets text of Stripe Checkout footer that is shown under payment button.
            /// </summary>
            public override string CheckoutFooter { get { return string.Empty; } }
        }
    }
}
