// The caller's part for the web pack's selling flow: the services a program hands in, and one run
// of the flow on input made here. Payment links are printed where a program would open them in a
// browser; PayPal links come from the payment server at the address given on the command line.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Net.Http;
using Analytics;
using Common.DravotoDialogs;
using Common.Features;
using Common.Services;
using Common.Tools;
using Common.Tools.License;
using Monetization.Model;
using Monetization.Packs;
using Monetization.Payments;
using Monetization.Payments.DefaultPaymentUriProviders;
using Monetization.Payments.PriceProvidersInterfaces;
using Monetization.Services;
using Monetization.Services.AnalyticsSenders;
using Monetization.Services.DesignProviders;
using Monetization.Services.ReactivateKey;
using Monetization.Services.TextProviders;
using Monetization.ViewModels;
using Monetization.Wizards.WebWithFastSpring;

namespace Example
{
    /// <summary>
    /// Builds the web pack's selling wizard from one Caller that answers for most services, then
    /// drives its window through a fixed script.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            // The one Caller also gives the payment server address, through its PaymentServerUri.
            var caller = new Caller(new Uri(args[0]));
            // PayPal links come from a generator that asks the payment server, using culture
            // "en-US". Card links come from a FastSpring generator for country "US". Each
            // generator is wrapped in a printer, so paying prints the link instead of opening it.
            var linkPrinter = new LinkPrinter(new PayPalLinkGenerator(caller, caller, new HttpClient(), "en-US", caller),
                new FvcFastSpringLinkGenerator("US", null, new DirectContextualCommerceUriProvider(caller)));
            // The cast reaches PackSaleUiService on the concrete wizard and throws
            // InvalidCastException if the factory builds another kind. linkPrinter.Card fills two
            // parameters, so both print as "Card link".
            var wizard = (WebPackSellingWizardWithFastSpring)new WebPackSellingWizardFactoryWithFastSpring(caller, caller, caller, caller, caller, caller, caller,
                caller, null, caller, linkPrinter.PayPal, caller, caller, new PackOffersFactory(caller), caller, caller, caller, caller,
                linkPrinter.Card, linkPrinter.Card).CreateInstance();
            // Subscribing before Start makes sure a completion during the script is printed.
            wizard.Completed += () => Console.WriteLine("Completed");
            var window = wizard.PackSaleUiService.PackStateViewModel;

            // From here on, output comes through Caller: Open prints and hooks the screens, Close
            // prints, and payments print their links.
            wizard.Start();
            window.OfferViewModel.PayWithCardCommand.Execute(null);
            // Caller.CheckKey refuses every key, so this key is never accepted by that checker.
            window.EnterKeyViewModel.Key = "ABCD-1234";
            window.CloseCommand.Execute(null);
            window.DiscountOfferViewModel.PayPalCommand.Execute(null);
            window.CloseCommand.Execute(null);
        }
    }

    /// <summary>
    /// The payment systems: each prints the link its generator made for the payment.
    /// </summary>
    public class LinkPrinter
    {
        /// <summary>
        /// Both payment systems write to the console, and each puts its own name before the link,
        /// as in "PayPal link: …".
        /// </summary>
        public LinkPrinter(ILinkGenerator payPalLinkGenerator, ILinkGenerator cardLinkGenerator)
        {
            PayPal = new Printing("PayPal link", payPalLinkGenerator);
            Card = new Printing("Card link", cardLinkGenerator);
        }

        public IPaymentSystem PayPal { get; }
        public IPaymentSystem Card { get; }

        private class Printing : IPaymentSystem
        {
            private readonly string _name;
            private readonly ILinkGenerator _linkGenerator;

            public Printing(string name, ILinkGenerator linkGenerator)
            {
                _name = name;
                _linkGenerator = linkGenerator;
            }

            /// <summary>
            /// Whatever GenerateLinkFor returns is printed as is, after the name and a colon.
            /// </summary>
            public void Pay(IPaymentInfo paymentInfo) => Console.WriteLine(_name + ": " + _linkGenerator.GenerateLinkFor(paymentInfo));
        }
    }

    /// <summary>
    /// The other services of the program. The licence checker refuses every key.
    /// </summary>
    public class Caller : IPack, ILicenseChecker, INavigator, INotifyDialogShower, IExecutor, IAnalytics, ICompatibilityChecker, IReactivateKeyService,
        IBusinessFeature, IOfferDesignProvider, IOfferAnalyticsSender, IDiscountOfferAnalyticsSender, IEnvironmentProvider, IKeyValidationTextProvider,
        ISubscriptionPricesProvider, ICrossedOutSubscriptionPricesProvider, IAdditionalItemPriceProvider, IDiscountPriceProvider, IOfferCurrencyProvider
    {
        /// <summary>
        /// Holds the windows already hooked, so a reopened window is not hooked again. Otherwise
        /// each screen message would print once more for every opening. Matching follows the view
        /// model's equality.
        /// </summary>
        private readonly HashSet<object> _windowsSeen = new HashSet<object>();

        public Caller(Uri paymentServerUri)
        {
            PaymentServerUri = paymentServerUri;
        }

        /// <summary>
        /// The pack starts out not installed and without a licence.
        /// </summary>
        public bool IsInstalled => false;
        public ILicense GetLicense() => null;
        public void Activate(string key) => Console.WriteLine("Activated " + key);
        /// <summary>
        /// Every key is refused, with valid, activated elsewhere, blacklisted, expired and
        /// reactivatable all false. The key is echoed back, so IsMail is true for any key holding
        /// '@'.
        /// </summary>
        public KeyValidationResult CheckKey(string key, bool activate) => new KeyValidationResult(false, false, key, false, false, false);

        public void Open(object viewModel)
        {
            Console.WriteLine("Window opened");
            // Open expects the pack state window, and any other view model makes this cast throw
            // InvalidCastException.
            var window = (IPackStateViewModel)viewModel;
            // HashSet.Add returns false for a window already present, so "Window opened" still
            // prints but no second set of handlers is added.
            if (!_windowsSeen.Add(window))
                return;
            PrintWhenShown(window.OfferViewModel, "Offer screen shown");
            // The discount text is read once, when the window is first opened, so a later change
            // of the text is not shown in this message.
            PrintWhenShown(window.DiscountOfferViewModel, "Discount offer screen shown: " + window.DiscountOfferViewModel.TextProvider.Text);
            PrintWhenShown(window.EnterKeyViewModel, "Key entry screen shown");
            // Prints the key entry text every time its "Text" property is reported as changed.
            window.EnterKeyViewModel.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == "Text")
                    Console.WriteLine("Key entry text: " + window.EnterKeyViewModel.Text);
            };
        }

        public void Close(object viewModel) => Console.WriteLine("Window closed");
        public void ShowSuccessDialog() => Console.WriteLine("Success dialog shown");
        /// <summary>
        /// Actions run at once on the calling thread, so each script step sees their effects before
        /// the next one.
        /// </summary>
        public void Execute(Action action) => action();
        public void Execute(Action<object> action, object parameter) => action(parameter);
        public void HandleEvent(IAnalyticsEvent analyticsEvent) { }
        /// <summary>
        /// Reports that this machine cannot run the in-app checkout.
        /// </summary>
        public bool IsCompatible() => false;
        public void HandleKeyValidationResult(KeyValidationResult keyValidationResult) { }
        public bool TryReactivateKey(string key) => false;
        /// <summary>
        /// The business condition always holds.
        /// </summary>
        public bool IsApplicable() => true;
        public OfferDesign GetOfferDesign() => default(OfferDesign);
        public void SendShowOfferEvent(string packName) { }
        public void SendPaySelectedEvent(IOffer offer, string paymentMethod) { }
        public void SendShowDiscountOfferEvent(string packName) { }
        public void SendPaySelectedDiscountEvent(IOffer offer, string paymentMethod) { }
        /// <summary>
        /// Reports the test environment, with the payment server at the address from args[0].
        /// </summary>
        public bool IsTestEnvironment => true;
        public Uri PaymentServerUri { get; }
        public string EnterKeyOrEmailText => "Enter your key or e-mail";
        public string KeyInstructionsText => "Type the key you received after payment.";
        public string KeyHasExpiredText => "This key has expired.";
        public string IllegalKeyText => "This key is not valid.";
        public string HasAlreadyBeenActivatedText => "This key is in use on another computer.";
        public string ThankYouText => "Thank you!";
        public string UnsuccessfulCaseHandlingInstructionsText => "The key was not accepted. Check it and try again.";
        /// <summary>
        /// Short subscription: 0.95 first, then 4.95, for 1 "W". Long subscription: 1.95 first,
        /// then 9.95, for 1 "M".
        /// </summary>
        public decimal GetInitialShortPeriodPrice() => 0.95m;
        public decimal GetShortPeriodPrice() => 4.95m;
        public decimal GetInitialLongPeriodPrice() => 1.95m;
        public decimal GetLongPeriodPrice() => 9.95m;
        public decimal GetUnlimitedPeriodPrice() => 29.95m;
        public int GetShortPeriodLength() => 1;
        public int GetLongPeriodLength() => 1;
        public string GetShortPeriodUnit() => "W";
        public string GetLongPeriodUnit() => "M";
        /// <summary>
        /// Crossed-out prices 5.95, 12.95 and 49.95 stand beside 4.95, 9.95 and 29.95.
        /// </summary>
        public decimal GetCrossedOutShortPeriodPrice() => 5.95m;
        public decimal GetCrossedOutLongPeriodPrice() => 12.95m;
        public decimal GetCrossedOutUnlimitedPeriodPrice() => 49.95m;
        public decimal GetAdditionalItemPrice() => 2.95m;
        public decimal GetDiscountPrice() => 14.95m;
        public int GetDiscount() => 50;
        public Currency GetCurrency() => Currency.USD;

        /// <summary>
        /// Prints only when IsVisible is reported and is now true, so hiding prints nothing. The
        /// cast runs only on an "IsVisible" change and throws there if the screen lacks
        /// IViewModelWithVisibility.
        /// </summary>
        private static void PrintWhenShown(INotifyPropertyChanged screen, string text)
        {
            screen.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == "IsVisible" && ((IViewModelWithVisibility)screen).IsVisible)
                    Console.WriteLine(text);
            };
        }
    }
}
