namespace Monetization.Services.TextProviders.Stripe
{
    /// <summary>
    /// Text providers for Stripe checkout texts for Subtitles Pack items of shopping cart.
    /// </summary>
    public static class StripeCheckoutSubtitlesPackTextProviders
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
            public override string Title { get { return Resources.Monetization.StripeCheckoutSubtitlesPackOneWeekTitle; } }

            /// <summary>
            /// Gets text of Stripe Checkout description.
            /// </summary>
            public override string Description { get { return Resources.Monetization.StripeCheckoutSubtitlesPackFeatures; } }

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
            public override string Title { get { return Resources.Monetization.StripeCheckoutSubtitlesPackOneMonthTitle; } }

            /// <summary>
            /// Gets text of Stripe Checkout description.
            /// </summary>
            public override string Description { get { return Resources.Monetization.StripeCheckoutSubtitlesPackFeatures; } }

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
            public override string Title { get { return Resources.Monetization.StripeCheckoutSubtitlesPackUnlimitedTitle; } }

            /// <summary>
            /// Gets text of Stripe Checkout description.
            /// </summary>
            public override string Description { get { return Resources.Monetization.StripeCheckoutSubtitlesPackFeatures; } }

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
            public override string Title { get { return Resources.Monetization.StripeCheckoutSubtitlesPackSaleTitle; } }

            /// <summary>
            /// Gets text of Stripe Checkout description.
            /// </summary>
            public override string Description { get { return Resources.Monetization.StripeCheckoutSubtitlesPackFeatures; } }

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
            public override string Title { get { return "Dravoto Video Subtitles Pack /Lifetime license with 1 week trial"; } }

            /// <summary>
            /// Gets text of Stripe Checkout description.
            /// </summary>
            public override string Description { get { return Resources.Monetization.StripeCheckoutSubtitlesPackFeatures; } }

            /// <summary>
            /// Gets text of Stripe Checkout footer that is shown under payment button.
            /// </summary>
            public override string CheckoutFooter {
                // This footer is a string literal. Unlike the OneWeek and OneMonth footers, it is
                // not read from Resources.Monetization, so it keeps the same text whichever
                // resource set is active. Any change must be made here and matched in the other
                // packs' trial footers. The two "\n" characters split the text into three lines:
                // the trial purchase, the cancellation route during the trial, and the last-charge
                // line. The dialog has to render line feeds for that split to appear. %price% and
                // %date% are placeholders that this class returns unreplaced. Whatever fills them
                // relies on the exact token spelling with its percent signs, and a renamed token
                // would be shown literally. No other provider in this pack returns tokens. The
                // Unlimited and Sale footers are empty, and the weekly and monthly footers reuse
                // the shared renew labels. Like the title, this text is inline rather than a
                // resource. The attribute links the class to LifetimePaymentAfterWeekSplitTest,
                // and OneWeekTrial exposes a single shared instance.
                get { return "You buy 1 week trial.  You can cancel it\nduring trial period by contacting support@videoapp.example.\nLast charge: %price% on %date%"; }
            }
        }
    }
}
