/*
 * Exercises the view models of the pack purchase window: the key entry screen, the offer screen
 * and the window that switches between key, offer and discount screens. The key screen derives its
 * text, icons, links, key and accept command from the KeyValidationResult assigned to it. The
 * offer screen derives its labels, selection and button layout from the offer list and from split
 * test groups. Those groups are global state set through SplitTests.Add, so Dispose puts both back
 * to Disabled after every test. The helpers build screens from real Prices, offer factories and
 * web pack text providers.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Common.Tools;
using Monetization.Model;
using Monetization.Model.FVC;
using Monetization.Payments;
using Monetization.Services;
using Monetization.Services.SuperSale;
using Monetization.Services.TextProviders;
using Monetization.Services.TextProviders.PackFeatures;
using Monetization.Services.TextProviders.PackForms;
using Monetization.ViewModels;
using SplitTesting;
using SplitTesting.Tests;
using Xunit;

namespace Monetization.Tests
{
    public class ViewModelsTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new class instance per test, so each test gets fresh prices and form
        /// texts.
        /// </summary>
        private readonly Prices _prices = new Prices();
        private readonly WebPackFormsTextProvider _forms = new WebPackFormsTextProvider();

        public void Dispose()
        {
            SplitTests.Add(new FastSpringReturnSplitTest(), FastSpringReturnSplitTest.Groups.Disabled);
            SplitTests.Add(new FastSpringCheckoutPopupAgainSplitTest(), FastSpringCheckoutPopupAgainSplitTest.Groups.Disabled);
        }

        /// <summary>
        /// Builds an offer screen over the standard web pack offer list, which several tests start
        /// from.
        /// </summary>
        private OfferViewModel WebOfferScreen() => new OfferViewModel(new PackOffersFactory(_prices).GetWebPackOffers(_prices), _forms, new WebPackFeaturesTextProvider());

        /// <summary>
        /// The object initializer assigns IsVisible before Key. A hidden screen drops the key, as
        /// KeyIsKeptOnlyWhileTheScreenIsVisible shows.
        /// </summary>
        private static EnterKeyViewModel VisibleKeyScreen(string key) => new EnterKeyViewModel(new KeyTexts(), true) { IsVisible = true, Key = key };

        [Fact]
        public void KeyScreenShowsTheTextOfTheResult()
        {
            var screen = VisibleKeyScreen("AB 12");

            // Assigning a result replaces the typed key with the result's key, so "AB 12" becomes
            // "AB12". With the first flag true and the others false, the screen shows ThankYou, a
            // checkmark and an enabled accept command.
            screen.KeyValidationResult = new KeyValidationResult(true, false, "AB12", false, false, false);

            Assert.Equal("AB12", screen.Key);
            Assert.Equal("ThankYou", screen.Text);
            Assert.True(screen.IsCheckmarkVisible);
            Assert.True(screen.AcceptCommand.CanExecute(null));
        }

        [Fact]
        public void KeyScreenTextFollowsThePriorityOfTheFlags()
        {
            var screen = VisibleKeyScreen("K");
            var texts = new List<string>();
            // Each result goes to the same screen in turn, showing which text wins when several
            // flags are set. The first two differ only in the fifth flag, which turns IllegalKey
            // into KeyHasExpired. The last one has the ThankYou flags from the previous test but
            // an e-mail-like key, and it yields KeyInstructions, so the key value also affects the
            // text.
            foreach (var result in new[]
            {
                new KeyValidationResult(false, true, "K", true, true, false), new KeyValidationResult(false, true, "K", true, false, false),
                new KeyValidationResult(true, true, "K", false, false, true), new KeyValidationResult(false, false, "K", false, false, false),
                new KeyValidationResult(true, false, "me@mail.example", false, false, false)
            })
            {
                screen.KeyValidationResult = result;
                texts.Add(screen.Text);
            }

            Assert.Equal(new[] { "KeyHasExpired", "IllegalKey", "HasAlreadyBeenActivated", "UnsuccessfulCaseHandlingInstructions", "KeyInstructions" }, texts);
            // The screen still holds the last result here. Accept stays disabled and the cross
            // shows.
            Assert.False(screen.AcceptCommand.CanExecute(null));
            Assert.True(screen.IsCrossVisible);
            // A fresh screen with no result shows the key instructions.
            Assert.Equal("KeyInstructions", new EnterKeyViewModel(new KeyTexts()).Text);
        }

        [Fact]
        public void KeyScreenLinksAndIconsFollowTheResult()
        {
            var screen = VisibleKeyScreen("K");

            // The three results on one screen show links following the flags. The second and third
            // differ only in the fifth flag: it turns the get-key link back on and hides the
            // free-key link.
            screen.KeyValidationResult = new KeyValidationResult(true, true, "K", false, false, true);
            Assert.True(screen.IsGetKeyLinkVisible);
            Assert.True(screen.IsReactivationLinkLinkVisible);
            Assert.False(screen.GetFreeKeyVisibility);
            Assert.True(screen.IsCrossVisible);

            screen.KeyValidationResult = new KeyValidationResult(false, false, "K", true, false, true);
            Assert.False(screen.IsGetKeyLinkVisible);
            Assert.True(screen.GetFreeKeyVisibility);

            screen.KeyValidationResult = new KeyValidationResult(false, false, "K", true, true, true);
            Assert.True(screen.IsGetKeyLinkVisible);
            Assert.False(screen.IsReactivationLinkLinkVisible);
            Assert.False(screen.GetFreeKeyVisibility);
            // With false as the third constructor argument, a fresh screen keeps the get-key link
            // hidden.
            Assert.False(new EnterKeyViewModel(new KeyTexts(), true, false).IsGetKeyLinkVisible);
        }

        [Fact]
        public void KeyIsKeptOnlyWhileTheScreenIsVisible()
        {
            // The key is set while the screen is hidden and reads back as null, and no cross shows
            // without a visible screen.
            var screen = new EnterKeyViewModel(new KeyTexts()) { Key = "HIDDEN" };
            string accepted = null;
            screen.OnAcceptButtonClicked += k => accepted = k;

            Assert.Null(screen.Key);
            Assert.False(screen.IsCrossVisible);
            screen.IsVisible = true;
            // The accept event receives the result's form of the key, "AB", not the typed " A B ".
            screen.Key = " A B ";
            screen.KeyValidationResult = new KeyValidationResult(true, false, "AB", false, false, false);
            screen.AcceptCommand.Execute(null);
            Assert.Equal("AB", accepted);
        }

        [Fact]
        public void OfferScreenOpensWithTheLifetimeOfferOfEitherFactory()
        {
            var screen = WebOfferScreen();
            // The trial factory's list opens on FvcUnlimitedPeriod, while the standard list opens
            // on WebPackUnlimited.
            var trialScreen = new OfferViewModel(new PackOffersFactoryWithTrial(_prices).GetWebPackOffers(_prices), _forms, new WebPackFeaturesTextProvider());

            Assert.Equal(Products.WebPackUnlimited, screen.SelectedOffer.Product);
            Assert.Equal("One payment, lifetime license", screen.DescriptionLabelText);
            Assert.Equal("Pay once and use it forever.", screen.AdditionalDescriptionLabelText);
            Assert.Equal(Products.FvcUnlimitedPeriod, trialScreen.SelectedOffer.Product);
            Assert.Equal(OfferPricesViewType.ThreePrices, screen.OfferPricesViewType);
            Assert.Equal(PaymentButtonCountsVariants.TwoButtons, screen.PaymentButtonCountsVariant);
            Assert.True(screen.IsPackFeaturesVisible);
        }

        [Fact]
        public void SelectingAPlanShowsItsDescription()
        {
            var screen = WebOfferScreen();

            // Setting SelectedOfferType swaps the selected offer and both labels. On this list,
            // Trial is refused with InvalidOperationException.
            screen.SelectedOfferType = OfferType.LongTrialSubscription;
            Assert.Equal("Billed every month", screen.DescriptionLabelText);
            Assert.Equal("The subscription renews automatically. You can cancel it at any time.", screen.AdditionalDescriptionLabelText);
            screen.SelectedOfferType = OfferType.Week;
            Assert.Equal("Billed every week", screen.DescriptionLabelText);
            Assert.Equal(Products.WebPackOneWeekSub, screen.SelectedOffer.Product);
            Assert.Throws<InvalidOperationException>(() => screen.SelectedOfferType = OfferType.Trial);
        }

        [Fact]
        public void OfferScreenRefusesOnlyMissingOrRepeatedOffers()
        {
            var offer = new Offer(1, Products.WebPackUnlimited, PackType.Web, OfferType.Permanent, Currency.USD);
            var week = new Offer(1, Products.WebPackOneWeekSub, PackType.Web, OfferType.Week, Currency.USD);

            // A null list and a list repeating one offer instance are refused. An empty list is
            // accepted with no selection, and a list holding only a week offer selects that offer.
            Assert.Throws<ArgumentNullException>(() => new OfferViewModel(null, _forms, new WebPackFeaturesTextProvider()));
            Assert.Throws<ArgumentException>(() => new OfferViewModel(new[] { offer, offer }, _forms, new WebPackFeaturesTextProvider()));
            Assert.Null(new OfferViewModel(new IOffer[0], _forms, new WebPackFeaturesTextProvider()).SelectedOffer);
            Assert.Same(week, new OfferViewModel(new IOffer[] { week }, _forms, new WebPackFeaturesTextProvider()).SelectedOffer);
        }

        [Fact]
        public void PayCommandsPassTheSelectedOfferAndSetBusy()
        {
            var screen = WebOfferScreen();
            var paid = new List<IOffer>();
            screen.OnPayPalButtonClicked += paid.Add;
            screen.OnPayWithCardButtonClicked += paid.Add;

            // Each pay command raises its event with the current selection and sets IsBusy. Hiding
            // the screen clears IsBusy. Showing it again also returns the selection to
            // WebPackUnlimited, as the second paid product shows, although Week was chosen before.
            screen.SelectedOfferType = OfferType.Week;
            screen.PayPalCommand.Execute(null);
            Assert.True(screen.IsBusy);
            screen.IsVisible = false;
            Assert.False(screen.IsBusy);
            screen.IsVisible = true;
            screen.PayWithCardCommand.Execute(null);

            Assert.Equal(new[] { Products.WebPackOneWeekSub, Products.WebPackUnlimited }, paid.Select(o => o.Product));
        }

        [Fact]
        public void FastSpringReturnGroupFixesTheTextsAndInvertsTheButtons()
        {
            // With the split tests disabled, a downloader-only list gets one payment button and
            // the web list gets two.
            var downloaderOffer = new IOffer[] { new Offer(1, Products.Downloader, PackType.DownloaderAudio, OfferType.Unlimited, Currency.USD) };
            Assert.Equal(PaymentButtonCountsVariants.OneButton, new OfferViewModel(downloaderOffer, _forms, new WebPackFeaturesTextProvider()).PaymentButtonCountsVariant);

            // Groups are global and read when a screen is built or a label is computed, so these
            // screens are created after the Add calls. With the return test enabled, the label
            // keeps the form's purchase body text even after Week is chosen. The button counts
            // also invert: the web list gets one and the downloader list two. Enabling the
            // checkout popup test as well brings the downloader list back to one button.
            SplitTests.Add(new FastSpringReturnSplitTest(), FastSpringReturnSplitTest.Groups.Enabled);
            var screen = WebOfferScreen();
            screen.SelectedOfferType = OfferType.Week;

            Assert.True(screen.IsFSExperimentEnabled);
            Assert.Equal(_forms.PurchaseBodyDescriptionText, screen.DescriptionLabelText);
            Assert.Equal(PaymentButtonCountsVariants.OneButton, screen.PaymentButtonCountsVariant);
            Assert.Equal(PaymentButtonCountsVariants.TwoButtons, new OfferViewModel(downloaderOffer, _forms, new WebPackFeaturesTextProvider()).PaymentButtonCountsVariant);
            SplitTests.Add(new FastSpringCheckoutPopupAgainSplitTest(), FastSpringCheckoutPopupAgainSplitTest.Groups.Enabled);
            Assert.Equal(PaymentButtonCountsVariants.OneButton, new OfferViewModel(downloaderOffer, _forms, new WebPackFeaturesTextProvider()).PaymentButtonCountsVariant);
        }

        /// <summary>
        /// Builds the full pack window. Its discount screen formats DiscountText with the discount
        /// and the discount offer's total price.
        /// </summary>
        private IPackStateViewModel PackWindow()
        {
            var discountOffer = new PackOffersFactory(_prices).GetDiscountWebPackOffer(_prices);
            var discountTexts = new GiraffeOfferTextProvider(DiscountText, _prices.GetDiscount(), discountOffer.TotalPrice, "$");
            return new PackViewModelsFactory(new KeyTexts(), _forms, new WebPackFeaturesTextProvider(), new DefaultDesign(),
                new DiscountOfferViewModelFactory(discountOffer, discountTexts, _forms), new PackOffersFactory(_prices).GetWebPackOffers(_prices)).CreatePackStateViewModel();
        }

        /// <summary>
        /// Placeholders follow the GiraffeOfferTextProvider arguments after the template: {0}
        /// discount percent, {1} total price, {2} currency sign. With the asserted values 50, 14.95
        /// and "$", this gives "Only today: 50% off! Get the Web Pack for $14.95".
        /// </summary>
        private const string DiscountText = "Only today: {0}% off! Get the Web Pack for {2}{1}";

        [Fact]
        public void PackWindowShowsOneScreenAtATime()
        {
            var window = PackWindow();

            // SwitchTo shows the given screen and hides the others. The discount screen also shows
            // the animal. The window title comes from the form's purchase header, and a screen
            // that isn't one of the window's own is refused with ArgumentException.
            window.SwitchTo(window.DiscountOfferViewModel);
            Assert.False(window.OfferViewModel.IsVisible);
            Assert.True(window.IsAnimalVisible);
            Assert.Equal("Only today: 50% off! Get the Web Pack for $" + 14.95m, window.DiscountOfferViewModel.TextProvider.Text);
            Assert.Equal(Products.WebPackUnlimitedSale, window.DiscountOfferViewModel.Offer.Product);
            window.SwitchTo(window.EnterKeyViewModel);
            Assert.False(window.DiscountOfferViewModel.IsVisible);
            Assert.True(window.EnterKeyViewModel.IsVisible);
            Assert.Equal("Install the Video Converter Web Pack", window.Title);
            Assert.Throws<ArgumentException>(() => window.SwitchTo(new EnterKeyViewModel(new KeyTexts())));
        }

        [Fact]
        public void PackWindowCloseHidesEveryScreenBeforeCloseClicked()
        {
            var window = PackWindow();
            window.SwitchTo(window.OfferViewModel);
            bool? offerVisibleOnClose = null;
            // The handler reads visibility at the moment CloseClicked fires. False proves the
            // screens were already hidden before the event was raised.
            window.CloseClicked += () => offerVisibleOnClose = window.OfferViewModel.IsVisible;

            window.CloseCommand.Execute(null);

            Assert.False(offerVisibleOnClose);
        }

        [Fact]
        public void SuperSaleWindowSellsOneOfferByCard()
        {
            // The super sale window sells one offer by card. Paying passes that same offer
            // instance and sets busy. The price text is formatted with the invariant culture
            // passed in. Switching to another screen clears busy, and SwitchTo(null) throws
            // ArgumentException.
            var offer = new PackOffersFactory(_prices).GetSuperSalePackOffer(_prices);
            var window = new SuperSalePackViewModelsFactory(new KeyTexts(), new SuperSalePackFormsTextProvider(), offer, _prices, new SuperSalePacksSetModel(), CultureInfo.InvariantCulture, false).CreatePackStateViewModel();
            IOffer paid = null;
            window.OfferViewModel.OnPayWithCardButtonClicked += o => paid = o;

            window.SwitchTo(window.OfferViewModel);
            window.OfferViewModel.PayWithCardCommand.Execute(null);

            Assert.Same(offer, paid);
            Assert.True(window.OfferViewModel.IsBusy);
            Assert.Equal(PaymentButtonCountsVariants.OneButton, window.OfferViewModel.PaymentButtonCountsVariant);
            Assert.Equal("$29.95", ((SuperSalePackStateViewModel)window).PriceText);
            window.SwitchTo(window.EnterKeyViewModel);
            Assert.False(window.OfferViewModel.IsBusy);
            Assert.Throws<ArgumentException>(() => window.SwitchTo(null));
        }
    }
}
