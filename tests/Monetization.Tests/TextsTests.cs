/*
 * Checks the text providers for pack forms, card checkout and add-on items. It also checks how the
 * card checkout and add-on factories answer each product: a shared provider instance, null, or an
 * exception. One weekly trial product is gated on a global incomplete feature, which one test
 * enables and Dispose turns back off.
 */
using System;
using Monetization.Payments;
using Monetization.Services.TextProviders.AdditionalItems;
using Monetization.Services.TextProviders.PackForms;
using Monetization.Services.TextProviders.Stripe;
using Toggling;
using Xunit;

namespace Monetization.Tests
{
    public class TextsTests : IDisposable
    {
        /// <summary>
        /// Only the product varies between the offers these tests build. Price 1, Undefined pack
        /// type, Permanent offer type and USD stay fixed.
        /// </summary>
        private static IOffer OfferOf(Products product) => new Offer(1, product, PackType.Undefined, OfferType.Permanent, Currency.USD);

        /// <summary>
        /// xUnit calls Dispose after each test. Turning the global feature off here keeps the
        /// weekly trial test from leaking its enabled state into the next test.
        /// </summary>
        public void Dispose()
        {
            IncompleteFeatures.Enable<LifetimePaymentAfterWeekIncompleteFeature>(false);
        }

        [Fact]
        public void PackFormTextsComeFromTheResources()
        {
            var texts = new WebPackFormsTextProvider();

            Assert.Equal("Install the Video Converter Web Pack", texts.PurchaseHeader);
            Assert.Equal("Choose your plan and save up to 80%", texts.PurchaseBodyDescriptionText);
            Assert.Equal("Pay with PayPal", texts.PayPalButtonText);
            Assert.Equal("Billed every week", texts.DescriptionTextForWeekSubscriptionOffer);
            // The super sale provider is expected to return an empty string here, not null.
            Assert.Equal("", new SuperSalePackFormsTextProvider().PurchaseBodyTopText);
        }

        [Fact]
        public void CardCheckoutTextsMapTheOfferProduct()
        {
            var texts = new StripeCheckoutTextProviderFactory().GetTextProvider(OfferOf(Products.MonthExtendedWebSubscription));

            // Assert.Same shows the factory hands back a shared static provider rather than
            // building a new one per call.
            Assert.Same(StripeCheckoutWebPackTextProviders.OneMonth, texts);
            Assert.Equal("Video Converter Web Pack / 1 month subscription", texts.Title);
            Assert.Equal("The subscription renews every month until you cancel it.", texts.CheckoutFooter);
            Assert.Equal("Thank you! Your payment was successful.", texts.SuccessPopupText);
        }

        [Fact]
        public void WeeklyTrialProductsMapOnlyWithTheFeatureEnabled()
        {
            var factory = new StripeCheckoutTextProviderFactory();
            var trial = OfferOf(Products.WeeklyExtendedGoldSubscriptionTrial);

            // The order of these calls matters. The first call runs with the feature off and
            // yields null; after enabling it, the same offer maps to OneWeekTrial. The exit sale
            // and unlisted product checks below run with the feature still on.
            Assert.Null(factory.GetTextProvider(trial));
            IncompleteFeatures.Enable<LifetimePaymentAfterWeekIncompleteFeature>();
            Assert.Same(StripeCheckoutGoldPackTextProviders.OneWeekTrial, factory.GetTextProvider(trial));
            Assert.Same(StripeCheckoutGoldPackTextProviders.Exit, factory.GetTextProvider(OfferOf(Products.FvcGoldPackExitSale)));
            // WebPackUnlimited stays unmapped even with the feature enabled.
            Assert.Null(factory.GetTextProvider(OfferOf(Products.WebPackUnlimited)));
        }

        [Fact]
        public void UnlistedProductGivesNoCardCheckoutTexts()
        {
            Assert.Null(new StripeCheckoutTextProviderFactory().GetTextProvider(OfferOf(Products.WebPackUnlimited)));
        }

        [Fact]
        public void AddOnTextsComeFromTheResources()
        {
            var texts = new AdditionalItemTextProviderFactory().GetTextProvider(Products.TechnicalSupport);

            Assert.Equal("Technical support", texts.Title);
            Assert.Equal("Priority answers from our support team.", texts.Description);
        }

        [Fact]
        public void ProductThatIsNoAddOnThrows()
        {
            // For a product it has no texts for, the add-on factory throws, and its message names
            // the product. The card checkout factory returns null in that case.
            var e = Assert.Throws<ArgumentException>(() => new AdditionalItemTextProviderFactory().GetTextProvider(Products.WebPackUnlimited));

            Assert.Contains("WebPackUnlimited", e.Message);
        }
    }
}
