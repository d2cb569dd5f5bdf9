using System;

namespace Monetization.Services.TextProviders.Stripe
{
    /// <summary>
    /// Text providers for Stripe checkout texts for MP3 Pack items of shopping cart.
    /// </summary>
    public static class StripeCheckoutMp3PackTextProviders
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
            public override string Title { get { return Resources.Monetization.StripeCheckoutMp3PackOneWeekTitle; } }

            /// <summary>
            /// Gets text of Stripe Checkout description.
            /// </summary>
            public override string Description { get { return Resources.Monetization.StripeCheckoutMp3PackFeatures; } }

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
            public override string Title { get { return Resources.Monetization.StripeCheckoutMp3PackOneMonthTitle; } }

            /// <summary>
            /// Gets text of Stripe Checkout description.
            /// </summary>
            public override string Description { get { return Resources.Monetization.StripeCheckoutMp3PackFeatures; } }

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
            public override string Title { get { return Resources.Monetization.StripeCheckoutMp3PackUnlimitedTitle; } }

            /// <summary>
            /// Gets text of Stripe Checkout description.
            /// </summary>
            public override string Description { get { return Resources.Monetization.StripeCheckoutMp3PackFeatures; } }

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
            public override string Title { get { return Resources.Monetization.StripeCheckoutMp3PackSaleTitle; } }

            /// <summary>
            /// Gets text of Stripe Checkout description.
            /// </summary>
            public override string Description { get { return Resources.Monetization.StripeCheckoutMp3PackFeatures; } }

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
            public override string Title { get { return "Dravoto Video Converter MP3 /Lifetime license with 1 week trial"; } }

            /// <summary>
            /// Gets text of Stripe Checkout description.
            /// </summary>
            public override string Description { get { return Resources.Monetization.StripeCheckoutMp3PackFeatures; } }

            /// <summary>
            /// Gets text of Stripe Checkout footer that is shown under payment button.
            /// </summary>
            public override string CheckoutFooter {
                get { return "You buy 1 week trial. You can cancel it\nduring trial period by contacting support@videoapp.example.\nLast charge: %price% on %date%"; }
            }
        }
    }
}
