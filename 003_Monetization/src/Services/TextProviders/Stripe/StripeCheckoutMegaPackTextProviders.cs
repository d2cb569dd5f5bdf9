namespace Monetization.Services.TextProviders.Stripe
{
    /// <summary>
    /// Text providers for Stripe checkout texts for Mega Pack items of shopping cart.
    /// </summary>
    public static class StripeCheckoutMegaPackTextProviders
    {
        /// <summary>
        /// Gets text provider for one month subscription.
        /// </summary>
        public static IStripeCheckoutTextProvider OneMonth { get; }
            = new OneMonthSubscriptionTextProvider();

        /// <summary>
        /// Gets text provider for six months subscription.
        /// </summary>
        public static IStripeCheckoutTextProvider SixMonths { get; }
           = new SixMonthsSubscriptionTextProvider();

        /// <summary>
        /// Gets text provider for unlimited subscription.
        /// </summary>
        public static IStripeCheckoutTextProvider Unlimited { get; }
              = new UnlimitedTextProvider();

        /// <summary>
        /// Text provider for one month subscription.
        /// </summary>
        public class OneMonthSubscriptionTextProvider : StripeCheckoutTextProviderBase
        {
            /// <summary>
            /// Gets text of Stripe Checkout subscription title.
            /// </summary>
            public override string Title { get { return Resources.Monetization.MegaPackStripeShoppingCartMonthTitle; } }

            /// <summary>
            /// Gets text of Stripe Checkout description.
            /// </summary>
            public override string Description { get { return Resources.Monetization.MegaPackStripeShoppingCartFeatures; } }

            /// <summary>
            /// Gets text of Stripe Checkout footer that is shown under payment button.
            /// </summary>
            public override string CheckoutFooter { get { return Resources.Monetization.StripeCheckoutOneMonthSubscriptionRenewLabel; } }
        }

        /// <summary>
        /// Text provider for six months subscription.
        /// </summary>
        public class SixMonthsSubscriptionTextProvider : StripeCheckoutTextProviderBase
        {
            /// <summary>
            /// Gets text of Stripe Checkout subscription title.
            /// </summary>
            public override string Title { get { return Resources.Monetization.MegaPackStripeShoppingCartSixMonthsTitle; } }

            /// <summary>
            /// Gets text of Stripe Checkout description.
            /// </summary>
            public override string Description { get { return Resources.Monetization.MegaPackStripeShoppingCartFeatures; } }

            /// <summary>
            /// Gets text of Stripe Checkout footer that is shown under payment button.
            /// </summary>
            public override string CheckoutFooter { get { return Resources.Monetization.StripeCheckoutSixMonthSubscriptionRenewLabel; } }
        }

        /// <summary>
        /// Text provider for unlimited subscription.
        /// </summary>
        public class UnlimitedTextProvider : StripeCheckoutTextProviderBase
        {
            /// <summary>
            /// Gets text of Stripe Checkout subscription title.
            /// </summary>
            public override string Title { get { return Resources.Monetization.MegaPackStripeShoppingCartUnlimitedTitle; } }

            /// <summary>
            /// Gets text of Stripe Checkout description.
            /// </summary>
            public override string Description { get { return Resources.Monetization.MegaPackStripeShoppingCartFeatures; } }

            /// <summary>
            /// Gets text of Stripe Checkout footer that is shown under payment button.
            /// </summary>
            public override string CheckoutFooter { get { return string.Empty; } }
        }
    }
}
