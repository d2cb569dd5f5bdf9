/*
 * Drives the sale wizards for the web, super speed, remove branding and super sale packs, plus the
 * one-click checkout, through their view models and handler methods. A single Caller object is
 * passed for most constructor dependencies. It collects a Log of strings and a list of analytics
 * Events that the tests compare in order. Its flags InAppCompatible, DiscountApplies and
 * IsInstalled are set before a wizard is built and steer which path the flow takes. Assertions
 * follow each call directly, so each checked step has finished when the call returns.
 */
using System;
using System.Globalization;
using System.Linq;
using Analytics.Events.FVC;
using Monetization.Model.FVC;
using Monetization.Payments;
using Monetization.Services;
using Monetization.ViewModels;
using Monetization.Wizards;
using Monetization.Wizards.RemoveBrandingWithFastSpring;
using Monetization.Wizards.SuperSaleWithFastSpring;
using Monetization.Wizards.SuperSpeedWithFastSpring;
using Monetization.Wizards.WebWithFastSpring;
using Xunit;

namespace Monetization.Tests
{
    public class WizardsTests
    {
        /// <summary>
        /// xUnit builds a new class instance per test, so each test starts with an empty Log and
        /// Caller's flags as constructed.
        /// </summary>
        private readonly Caller _caller = new Caller();
        private readonly Prices _prices = new Prices();

        /// <summary>
        /// The casts give the tests the concrete wizard, whose PackSaleUiService and handler
        /// methods they call.
        /// </summary>
        private WebPackSellingWizardWithFastSpring WebWizard()
        {
            return (WebPackSellingWizardWithFastSpring)new WebPackSellingWizardFactoryWithFastSpring(_caller, _caller, _prices, _prices, new KeyTexts(), _caller, _caller,
                new ImmediateExecutor(), _caller, _caller, _caller.PayPal, _caller, _caller, new PackOffersFactory(_prices), new DefaultDesign(),
                _caller, _caller, _caller, _caller.Browser, _caller.InApp).CreateInstance();
        }

        /// <summary>
        /// Returns the factory rather than a wizard because tests pick between CreateInstance and
        /// CreateOneClickToCheckoutInstance.
        /// </summary>
        private SuperSpeedPackSellingWizardFactoryWithFastSpring SuperSpeedFactory()
        {
            return new SuperSpeedPackSellingWizardFactoryWithFastSpring(_caller, _caller, _prices, _prices, new KeyTexts(), _caller, _caller, _caller,
                new ImmediateExecutor(), _caller, _caller, _caller.PayPal, _caller, _caller, new PackOffersFactory(_prices), new DefaultDesign(),
                _caller, _caller, _caller, _caller.Browser, _caller.InApp);
        }

        /// <summary>
        /// The source passed to CreateInstance is what the Completed event reports back.
        /// </summary>
        private RemoveBrandingPackSellingWizardWithFastSpring RemoveBrandingWizard(RemoveBrandingPackPurchaseFormSource source)
        {
            return (RemoveBrandingPackSellingWizardWithFastSpring)new RemoveBrandingPackSellingWizardFactoryWithFastSpring(_caller, _caller, _prices, _prices, new KeyTexts(),
                _caller, _caller, new ImmediateExecutor(), _caller, _caller, _caller.PayPal, _caller, _caller, new PackOffersFactory(_prices), _caller,
                new DefaultDesign(), _caller, _caller, _caller, _caller.Browser, _caller.InApp).CreateInstance(source);
        }

        private FvcSuperSalePackSellingWizardWithFastSpring SuperSaleWizard()
        {
            return (FvcSuperSalePackSellingWizardWithFastSpring)new FvcSuperSalePackSellingWizardFactoryWithFastSpring(_caller, _caller, new KeyTexts(), _caller, _caller,
                new ImmediateExecutor(), _caller, _caller, _prices, _caller.PayPal, _caller.Browser, _caller.InApp, _caller, _caller, new PackOffersFactory(_prices),
                _prices, _caller, new SuperSalePacksSetModel(), CultureInfo.InvariantCulture, null, null, _caller).CreateInstance();
        }

        /// <summary>
        /// Traces the whole web flow. Start shows the offer, and card payment goes to the browser
        /// and switches to the key screen. Setting a key checks it and looks it up for
        /// reactivation, and the wrong key leaves the unsuccessful text. Closing from there closes
        /// the window and opens the discount screen, where PayPal logs both the payment and the
        /// discount selection. Accepting the bought key activates it, records statistics, closes
        /// the window and shows the success dialog. Completed fires once, and the wizard returns to
        /// Initial.
        /// </summary>
        [Fact]
        public void WebPackFlowRunsFromOfferToCompletion()
        {
            var wizard = WebWizard();
            var window = wizard.PackSaleUiService.PackStateViewModel;
            var completed = 0;
            wizard.Completed += () => completed++;

            wizard.Start();
            Assert.True(window.OfferViewModel.IsVisible);
            window.OfferViewModel.PayWithCardCommand.Execute(null);
            Assert.True(window.EnterKeyViewModel.IsVisible);
            window.EnterKeyViewModel.Key = "WRONG-KEY";
            Assert.Equal("UnsuccessfulCaseHandlingInstructions", window.EnterKeyViewModel.Text);
            window.CloseCommand.Execute(null);
            Assert.True(window.DiscountOfferViewModel.IsVisible);
            window.DiscountOfferViewModel.PayPalCommand.Execute(null);
            window.EnterKeyViewModel.Key = "BOUGHT-KEY";
            // Card payment logs only "browser pays", while PayPal logs a second "selected" entry,
            // as the expected log shows.
            wizard.HandleEnteredKeyAccept("BOUGHT-KEY");

            Assert.Equal(new[]
            {
                "offer shown WebPack", "open PackStateViewModel", "browser pays WebPackUnlimited", "check WRONG-KEY", "reactivation sees WRONG-KEY",
                "close PackStateViewModel", "discount shown WebPack", "open PackStateViewModel", "paypal pays WebPackUnlimitedSale", "paypal selected discount WebPackUnlimitedSale",
                "check BOUGHT-KEY", "reactivation sees BOUGHT-KEY", "activate BOUGHT-KEY", "statistics BOUGHT-KEY", "close PackStateViewModel", "success dialog"
            }, _caller.Log);
            Assert.Equal(1, completed);
            Assert.Equal(Monetization.Packs.WebWithFastSpring.WebPackSellingStateWithFastSpring.Initial, wizard.State);
        }
    
        [Fact]
        public void WebPackShowsTheInstalledKey()
        {
            var wizard = WebWizard();

            // The key that Caller reports as installed goes into the key screen, which is made
            // visible.
            wizard.ShowEnterKeyInstalled();

            var keyScreen = wizard.PackSaleUiService.PackStateViewModel.EnterKeyViewModel;
            Assert.True(keyScreen.IsVisible);
            Assert.Equal("INSTALLED-KEY", keyScreen.Key);
        }

        [Fact]
        public void SuperSpeedFlowPaysInAppAndClosesWithoutDiscount()
        {
            // With InAppCompatible set, card payment goes in-app. With DiscountApplies false,
            // closing completes the wizard without a discount screen.
            _caller.InAppCompatible = true;
            _caller.DiscountApplies = false;
            var wizard = (SuperSpeedPackSellingWizardWithFastSpring)SuperSpeedFactory().CreateInstance();
            var completed = 0;
            wizard.Completed += () => completed++;

            wizard.Start();
            wizard.HandlePayWithCard(wizard.PackSaleUiService.PackStateViewModel.OfferViewModel.Offers.First());
            wizard.PackSaleUiService.PackStateViewModel.CloseCommand.Execute(null);

            Assert.Equal(new[] { "offer shown SuperSpeed", "open PackStateViewModel", "in-app pays SuperSpeedPackOneWeekSub" }, _caller.Log.Take(3));
            Assert.DoesNotContain(_caller.Log, l => l.StartsWith("discount"));
            Assert.Equal(1, completed);
            // The one click event carries "Super Speed", the "FS" payment system and the "Week"
            // offer type of the first offer, SuperSpeedPackOneWeekSub.
            var click = _caller.Events.OfType<ClickPaymentButtonEvent>().Single();
            Assert.Equal(new[] { "Super Speed", "FS", "Week" }, new[] { click.PackName, click.PaymentSystem, click.OfferType });
        }

        [Fact]
        public void AnalyticsTellTheDiscountPathFromTheRegularOne()
        {
            // With Caller's flags as constructed, HandleClose leads to the discount screen. Both
            // the show and click events then name the discount path "Giraffe Super Speed", next to
            // the regular "Super Speed".
            var wizard = (SuperSpeedPackSellingWizardWithFastSpring)SuperSpeedFactory().CreateInstance();
            var window = wizard.PackSaleUiService.PackStateViewModel;

            wizard.Start();
            window.OfferViewModel.PayPalCommand.Execute(null);
            wizard.HandleClose();
            window.DiscountOfferViewModel.PayPalCommand.Execute(null);

            Assert.Equal(new[] { "Super Speed", "Giraffe Super Speed" }, _caller.Events.OfType<ClickPaymentButtonEvent>().Select(e => e.PackName));
            Assert.Equal(new[] { "Super Speed", "Giraffe Super Speed" }, _caller.Events.OfType<ShowPackOfferEvent>().Select(e => e.PackName));
            Assert.Contains("paypal selected SuperSpeedPackUnlimited", _caller.Log);
            Assert.Contains("paypal selected discount SuperSpeedPackUnlimitedSale", _caller.Log);
        }

        [Fact]
        public void InstalledSuperSpeedPackStartsOnTheInstalledKey()
        {
            // With IsInstalled set, Start goes straight to the key screen holding the installed
            // key and never shows the offer.
            _caller.IsInstalled = true;
            var wizard = (SuperSpeedPackSellingWizardWithFastSpring)SuperSpeedFactory().CreateInstance();

            wizard.Start();

            Assert.Equal("INSTALLED-KEY", wizard.PackSaleUiService.PackStateViewModel.EnterKeyViewModel.Key);
            Assert.DoesNotContain(_caller.Log, l => l.StartsWith("offer shown"));
        }

        [Fact]
        public void RefusedReactivationActivatesNothingAndKeepsTheWindowOpen()
        {
            var wizard = (SuperSpeedPackSellingWizardWithFastSpring)SuperSpeedFactory().CreateInstance();
            wizard.Start();
            wizard.HandleAlreadyHaveKey();

            // This reactivation attempt logs no activation, statistics or close, and the key
            // screen stays visible.
            wizard.HandleReactivateKeyLink("OLD-KEY");

            Assert.DoesNotContain(_caller.Log, l => l.StartsWith("activate") || l.StartsWith("statistics") || l.StartsWith("close"));
            Assert.True(wizard.PackSaleUiService.PackStateViewModel.EnterKeyViewModel.IsVisible);
        }

        [Fact]
        public void RemoveBrandingFlowStartsAndCompletesWithItsSource()
        {
            var wizard = RemoveBrandingWizard(RemoveBrandingPackPurchaseFormSource.FromConversion);
            var started = false;
            RemoveBrandingPackPurchaseFormSource? completedFrom = null;
            wizard.Started += () => started = true;
            wizard.Completed += source => completedFrom = source;

            // The first close, from the offer screen, leads to the discount screen. The second
            // close, from the discount screen, completes the wizard with the FromConversion source
            // and no purchase finished. The log filter drops the reactivation lookups.
            wizard.Start();
            wizard.PackSaleUiService.PackStateViewModel.OfferViewModel.PayPalCommand.Execute(null);
            wizard.PackSaleUiService.PackStateViewModel.CloseCommand.Execute(null);
            wizard.PackSaleUiService.PackStateViewModel.CloseCommand.Execute(null);

            Assert.True(started);
            Assert.Equal(RemoveBrandingPackPurchaseFormSource.FromConversion, completedFrom);
            Assert.Equal(new[] { "offer shown RemoveBranding", "open PackStateViewModel", "paypal pays RemoveBrandingPackUnlimited", "paypal selected RemoveBrandingPackUnlimited",
                "close PackStateViewModel", "discount shown RemoveBranding", "open PackStateViewModel", "close PackStateViewModel" }, _caller.Log.Where(l => !l.Contains("sees")));
            Assert.Equal("Remove Branding", _caller.Events.OfType<ClickPaymentButtonEvent>().Single().PackName);
        }

        [Fact]
        public void SuperSaleFlowPaysByCardThenActivatesTheKey()
        {
            var wizard = SuperSaleWizard();
            var completed = 0;
            wizard.Completed += () => completed++;

            // Start pays by browser before the window opens, so the first log entry is the
            // payment. The key screen then hides the get-key link once a key is entered.
            wizard.Start();
            wizard.HandleKeyChanged("BOUGHT-KEY");
            Assert.False(((EnterKeyViewModel)wizard.PackSaleUiService.PackStateViewModel.EnterKeyViewModel).IsGetKeyLinkVisible);
            wizard.HandleEnteredKeyAccept("BOUGHT-KEY");

            Assert.Equal(new[]
            {
                "browser pays SuperSalePack", "open SuperSalePackStateViewModel", "check BOUGHT-KEY", "reactivation sees BOUGHT-KEY",
                "activate BOUGHT-KEY", "statistics BOUGHT-KEY", "close SuperSalePackStateViewModel", "success dialog"
            }, _caller.Log);
            Assert.Equal(1, completed);
            // The super sale flow reports its click through its own event type with the payment
            // method "card".
            Assert.Equal("card", _caller.Events.OfType<SuperSalePaymentButtonClickEvent>().Single().PaymentMethod);
        }

        [Fact]
        public void SuperSaleRefusesPayPalAndShowsAnInstalledKey()
        {
            _caller.IsInstalled = true;
            var wizard = SuperSaleWizard();

            wizard.Start();

            // PayPal is refused with NotSupportedException. With a key installed, Start pays
            // nothing and shows that key.
            Assert.Throws<NotSupportedException>(() => wizard.HandlePayWithPayPal(null));
            Assert.Equal("INSTALLED-KEY", wizard.PackSaleUiService.PackStateViewModel.EnterKeyViewModel.Key);
            Assert.DoesNotContain(_caller.Log, l => l.Contains("pays"));
        }

        [Fact]
        public void OneClickCheckoutPaysAtOnceAndAcceptsTheKey()
        {
            var wizard = (OneClickToCheckoutSellingWizard)SuperSpeedFactory().CreateOneClickToCheckoutInstance();
            var completed = 0;
            wizard.Completed += () => completed++;

            // The one-click wizard pays by browser at once, then opens the key screen. The typed
            // "BOUGHT KEY" with a space is refused: accept is disabled, the unsuccessful text
            // shows and the cross is visible. Accepting "BOUGHTKEY" activates it.
            wizard.Start();
            var keyScreen = wizard.AlreadyHaveKeyUiService.AlreadyHaveKeyViewModel;
            keyScreen.Key = "BOUGHT KEY";
            Assert.False(keyScreen.AcceptCommand.CanExecute(null));
            Assert.Equal("UnsuccessfulCaseHandlingInstructions", keyScreen.Text);
            Assert.True(keyScreen.IsCrossVisible);
            wizard.HandleEnteredKeyAccept("BOUGHTKEY");

            // Here the success dialog comes before the screen closes, the reverse of the order in
            // the pack wizards above.
            Assert.Equal(new[]
            {
                "browser pays SuperSpeedPackOneWeekSub", "card selected SuperSpeedPackOneWeekSub", "open AlreadyHaveKeyViewModel", "check BOUGHTKEY", "reactivation sees BOUGHTKEY",
                "activate BOUGHTKEY", "statistics BOUGHTKEY", "success dialog", "close AlreadyHaveKeyViewModel"
            }, _caller.Log);
            Assert.Equal(1, completed);
        }

        [Fact]
        public void OneClickCheckoutRefusedReactivationWaitsAndCancelCompletesWithoutActivation()
        {
            _caller.InAppCompatible = true;
            var wizard = (OneClickToCheckoutSellingWizard)SuperSpeedFactory().CreateOneClickToCheckoutInstance();
            var completed = 0;
            wizard.Completed += () => completed++;

            wizard.Start();
            var keyScreen = wizard.AlreadyHaveKeyUiService.AlreadyHaveKeyViewModel;
            // The reactivation command on its own doesn't complete the wizard. Only the close
            // command completes it, once, with nothing activated. The in-app payment is still the
            // first log entry.
            keyScreen.ReactivateKeyCommand.Execute(null);
            Assert.Equal(0, completed);
            keyScreen.CloseCommand.Execute(null);

            Assert.Equal(1, completed);
            Assert.Equal("in-app pays SuperSpeedPackOneWeekSub", _caller.Log[0]);
            Assert.DoesNotContain(_caller.Log, l => l.StartsWith("activate") || l.StartsWith("statistics"));
        }
    }
}
