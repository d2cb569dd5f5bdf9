using System;

namespace Monetization.Services.TextProviders.Stripe
{
    /// <summary>
    /// Text providers for Stripe checkout texts for SuperSpeed Pack items of shopping cart.
    /// </summary>
    public static class StripeCheckoutSuperSpeedPackTextProviders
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
            public override string Title { get { return Resources.Monetization.StripeCheckoutSuperSpeedOneWeekTitle; } }

            /// <summary>
            /// Gets text of Stripe Checkout description.
            /// </summary>
            public override string Description { get { return Resources.Monetization.StripeCheckoutSuperSpeedFeatures; } }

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
            public override string Title { get { return Resources.Monetization.StripeCheckoutSuperSpeedOneMonthTitle; } }

            /// <summary>
            /// Gets text of Stripe Checkout description.
            /// </summary>
            public override string Description { get { return Resources.Monetization.StripeCheckoutSuperSpeedFeatures; } }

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
            public override string Title { get { return Resources.Monetization.StripeCheckoutSuperSpeedUnlimitedTitle; } }

            /// <summary>
            /// Gets text of Stripe Checkout description.
            /// </summary>
            public override string Description { get { return Resources.Monetization.StripeCheckoutSuperSpeedFeatures; } }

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
            public override string Title { get { return Resources.Monetization.StripeCheckoutSuperSpeedSaleTitle; } }

            /// <summary>
            /// Gets text of Stripe Checkout description.
            /// </summary>
            public override string Description { get { return Resources.Monetization.StripeCheckoutSuperSpeedFeatures; } }

            /// <summary>
            /// Gets text of Stripe Checkout footer that is shown under payment button.
            /// </summary>
            public override string CheckoutFooter { get { return string.Empty; } }
        }

        /// <summary>
        /// Text provider for one week offer.
        /// </summary>
        [SplitTesting.ShouldBeRemovedWithExperimentAttribute(typeof(SplitTesting.Tests.LifetimePaymentAfterWeekSplitTest))]
        public class OneWeekTrialTextProvider : StripeCheckoutTextProviderBase
        {
            /// <summary>
            /// Gets text of Stripe Checkout subscription title.
            /// </summary>
            public override string Title { get { return "Dravoto Video Converter Super Speed Pack / Lifetime license with 1 week trial"; } }

            /// <summary>
            /// Gets text of Stripe Checkout description.
            /// </summary>
            public override string Description { get { return Resources.Monetization.StripeCheckoutSuperSpeedFeatures; } }

            /// <summary>
            /// Gets text of Stripe Checkout footer that is shown under payment button.
            /// </summary>
            public override string CheckoutFooter {
                // This footer is a string literal, whereas the OneWeek and OneMonth footers are
                // renew labels read from Resources.Monetization. It does not change with the
                // resource set, so any wording change has to be made here, kept in step with the
                // trial footers of the other packs. The two "\n" characters make three lines: the
                // trial purchase, how to cancel within the trial, and the last charge. They only
                // appear as separate lines if the dialog renders line feeds. %price% and %date%
                // are returned as plain tokens, and this class fills in neither. Their exact text,
                // percent signs included, must stay as is, so that any substitution keyed on it
                // still matches. A misspelt token would reach the buyer unchanged. This pack has
                // no other footer with tokens. Unlimited and Sale return empty strings, and the
                // description here is the same StripeCheckoutSuperSpeedFeatures resource used by
                // every provider in the pack. The attribute links this class to
                // LifetimePaymentAfterWeekSplitTest, and OneWeekTrial shares one instance.
                get { return "You buy 1 week trial.  You can cancel it\nduring trial period by contacting support@videoapp.example.\nLast charge: %price% on %date%"; }
            }
        }
    }
}
