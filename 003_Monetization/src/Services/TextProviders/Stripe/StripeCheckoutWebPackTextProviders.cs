using System;

namespace Monetization.Services.TextProviders.Stripe
{
    /// <summary>
    /// Text providers for Stripe checkout texts for Web Pack items of shopping cart.
    /// </summary>
    public static class StripeCheckoutWebPackTextProviders
    {
        /// <summary>
        /// Gets text provider for one week subscription.
        /// </summary>
        public static IStripeCheckoutTextProvider OneWeek { get; }
              = new OneWeekSubscriptionTextProvider();

        /// <summary>
        /// Gets text provider for one month subscription.
        /// </summary>
        public static IStripeCheckoutTextProvider OneMonth { get; }
            = new OneMonthSubscriptionTextProvider();

        /// <summary>
        /// Gets text provider for unlimited subscription.
        /// </summary>
        public static IStripeCheckoutTextProvider Unlimited { get; }
            = new UnlimitedTextProvider();

        /// <summary>
        /// Gets text provider for sale offer.
        /// </summary>
        public static IStripeCheckoutTextProvider Sale { get; }
            = new SaleTextProvider();

        /// <summary>
        /// Gets text provider for one week offer.
        /// </summary>
        public static IStripeCheckoutTextProvider OneWeekTrial { get; }
            = new OneWeekTrialTextProvider();

        /// <summary>
        /// Text provider for one week subscription.
        /// </summary>
        public class OneWeekSubscriptionTextProvider : StripeCheckoutTextProviderBase
        {
            /// <summary>
            /// Gets text of Stripe Checkout subscription title.
            /// </summary>
            public override string Title { get { return Resources.Monetization.StripeCheckoutWebPackOneWeekTitle; } }

            /// <summary>
            /// Gets text of Stripe Checkout description.
            /// </summary>
            public override string Description { get { return Resources.Monetization.StripeCheckoutWebPackFeatures; } }

            /// <summary>
            /// Gets text of Stripe Checkout footer that is shown under payment button.
            /// </summary>
            public override string CheckoutFooter { get { return Resources.Monetization.StripeCheckoutOneWeekSubscriptionRenewLabel; } }
        }

        /// <summary>
        /// Text provider for one month subscription.
        /// </summary>
        public class OneMonthSubscriptionTextProvider : StripeCheckoutTextProviderBase
        {
            /// <summary>
            /// Gets text of Stripe Checkout subscription title.
            /// </summary>
            public override string Title { get { return Resources.Monetization.StripeCheckoutWebPackOneMonthTitle; } }

            /// <summary>
            /// Gets text of Stripe Checkout description.
            /// </summary>
            public override string Description { get { return Resources.Monetization.StripeCheckoutWebPackFeatures; } }

            /// <summary>
            /// Gets text of Stripe Checkout footer that is shown under payment button.
            /// </summary>
            public override string CheckoutFooter { get { return Resources.Monetization.StripeCheckoutOneMonthSubscriptionRenewLabel; } }
        }

        /// <summary>
        /// Text provider for unlimited subscription.
        /// </summary>
        public class UnlimitedTextProvider : StripeCheckoutTextProviderBase
        {
            /// <summary>
            /// Gets text of Stripe Checkout subscription title.
            /// </summary>
            public override string Title { get { return Resources.Monetization.StripeCheckoutWebPackUnlimitedTitle; } }

            /// <summary>
            /// Gets text of Stripe Checkout description.
            /// </summary>
            public override string Description { get { return Resources.Monetization.StripeCheckoutWebPackFeatures; } }

            /// <summary>
            /// Gets text of Stripe Checkout footer that is shown under payment button.
            /// </summary>
            public override string CheckoutFooter { get { return string.Empty; } }
        }

        /// <summary>
        /// Text provider for sale offer.
        /// </summary>
        public class SaleTextProvider : StripeCheckoutTextProviderBase
        {
            /// <summary>
            /// Gets text of Stripe Checkout subscription title.
            /// </summary>
            public override string Title { get { return Resources.Monetization.StripeCheckoutWebPackSaleTitle; } }

            /// <summary>
            /// Gets text of Stripe Checkout description.
            /// </summary>
            public override string Description { get { return Resources.Monetization.StripeCheckoutWebPackFeatures; } }

            /// <summary>
            /// Gets text of Stripe Checkout footer that is shown under payment button.
            /// </summary>
            public override string CheckoutFooter { get { return string.Empty; } }
        }

        /// <summary>
        /// Text provider for one week offer.
        /// </summary>
        public class OneWeekTrialTextProvider : StripeCheckoutTextProviderBase
        {
            /// <summary>
            /// Gets text of Stripe Checkout subscription title.
            /// </summary>
            public override string Title { get { return "Dravoto Video Converter Web Pack / Lifetime license with 1 week trial"; } }

            /// <summary>
            /// Gets text of Stripe Checkout description.
            /// </summary>
            public override string Description { get { return Resources.Monetization.StripeCheckoutWebPackFeatures; } }

            /// <summary>
            /// Gets text of Stripe Checkout footer that is shown under payment button.
            /// </summary>
            public override string CheckoutFooter {
                // This footer is a string literal, not a Resources.Monetization entry like the
                // OneWeek and OneMonth renew labels. It stays fixed regardless of the resource
                // set, and edits belong here, kept in line with the matching trial footers of the
                // other packs. The two "\n" characters give three lines: the trial purchase,
                // cancelling during the trial, and the last charge. They only appear as separate
                // lines if the dialog renders line feeds. %price% and %date% are returned as
                // written, and this class never fills them in. Their exact spelling, percent signs
                // included, has to survive edits so that any substitution keyed on that text still
                // matches. This is the only footer in the pack with tokens. Unlimited and Sale
                // return empty footers. Unlike the trial providers of the other packs, this class
                // carries no ShouldBeRemovedWithExperimentAttribute, so nothing on it links it to
                // LifetimePaymentAfterWeekSplitTest. The OneWeekTrial property returns this one
                // shared instance.
                get { return "You buy 1 week trial.  You can cancel it\nduring trial period by contacting support@videoapp.example.\nLast charge: %price% on %date%"; }
            }
        }
    }
}
