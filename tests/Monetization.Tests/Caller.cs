/*
 * Answers every service the selling flow asks of a program by recording each call as a line in
 * Log, such as "check K" or "open X", and each analytics event in Events. A test can then assert
 * what happened and in what order. The three PaymentSystem instances write into the same Log, so
 * payments interleave with the other calls. Public fields let a test set the install state, in-app
 * compatibility and the discount condition before the flow runs.
 */
using System.Collections.Generic;
using Analytics;
using Common.DravotoDialogs;
using Common.Features;
using Common.Services;
using Common.Tools;
using Common.Tools.License;
using Monetization.Packs;
using Monetization.Payments;
using Monetization.Services;
using Monetization.Services.AnalyticsSenders;
using Monetization.Services.ReactivateKey;

namespace Monetization.Tests
{
    /// <summary>
    /// The services a program hands in, each writing what it is asked to do into one log. The
    /// licence checker and the key reactivation service refuse every key.
    /// </summary>
    public class Caller : IPack, ILicense, ILicenseChecker, INavigator, INotifyDialogShower, ICompatibilityChecker, IReactivateKeyService,
        IBusinessFeature, IKeyActivationStatisticsSender, IOfferAnalyticsSender, IDiscountOfferAnalyticsSender, IAnalytics,
        IAlreadyHaveKeyTextProvidersFactory, IPaymentParametersBuilder
    {
        /// <summary>
        /// Shared with every PaymentSystem built in the constructor.
        /// </summary>
        public readonly List<string> Log = new List<string>();
        public readonly List<IAnalyticsEvent> Events = new List<IAnalyticsEvent>();
        public bool IsInstalled { get; set; }
        public bool InAppCompatible;
        /// <summary>
        /// The discount applies unless a test turns it off, and in-app checkout is incompatible
        /// unless a test turns it on.
        /// </summary>
        public bool DiscountApplies = true;
        public readonly PaymentSystem PayPal, Browser, InApp;

        public Caller()
        {
            PayPal = new PaymentSystem("paypal", Log);
            Browser = new PaymentSystem("browser", Log);
            InApp = new PaymentSystem("in-app", Log);
        }

        public string Key => "INSTALLED-KEY";
        /// <summary>
        /// The licence is this Caller itself, so its Key is always "INSTALLED-KEY", whatever
        /// IsInstalled says.
        /// </summary>
        public ILicense GetLicense() => this;
        public void Activate(string key) => Log.Add("activate " + key);
        /// <summary>
        /// Logs the check, then refuses the key with every flag false.
        /// </summary>
        public KeyValidationResult CheckKey(string key, bool activate)
        {
            Log.Add("check " + key);
            return new KeyValidationResult(false, false, key, false, false, false);
        }
        /// <summary>
        /// Only the type name is logged, so two windows of one type look the same in Log.
        /// </summary>
        public void Open(object viewModel) => Log.Add("open " + viewModel.GetType().Name);
        public void Close(object viewModel) => Log.Add("close " + viewModel.GetType().Name);
        public void ShowSuccessDialog() => Log.Add("success dialog");
        public bool IsCompatible() => InAppCompatible;
        public void HandleKeyValidationResult(KeyValidationResult keyValidationResult) => Log.Add("reactivation sees " + keyValidationResult.Key);
        public bool TryReactivateKey(string key) => false;
        public bool IsApplicable() => DiscountApplies;
        public void SendKeyActivation(string key) => Log.Add("statistics " + key);
        public void SendShowOfferEvent(string packName) => Log.Add("offer shown " + packName);
        /// <summary>
        /// Example: PayPal chosen for product "P" logs "paypal selected P" if paymentMethod is
        /// "paypal".
        /// </summary>
        public void SendPaySelectedEvent(IOffer offer, string paymentMethod) => Log.Add(paymentMethod + " selected " + offer.Product);
        public void SendShowDiscountOfferEvent(string packName) => Log.Add("discount shown " + packName);
        public void SendPaySelectedDiscountEvent(IOffer offer, string paymentMethod) => Log.Add(paymentMethod + " selected discount " + offer.Product);
        public void HandleEvent(IAnalyticsEvent analyticsEvent) => Events.Add(analyticsEvent);
        /// <summary>
        /// The type is ignored, so every kind gets the same KeyTexts.
        /// </summary>
        public IAlreadyHaveKeyTextProvider Create(AlreadyHaveKeyTextProviderType type) => new KeyTexts();
    }

    public class PaymentSystem : IPaymentSystem
    {
        private readonly string _name;
        private readonly List<string> _log;

        public PaymentSystem(string name, List<string> log)
        {
            _name = name;
            _log = log;
        }

        /// <summary>
        /// Example: InApp paying for product "P" logs "in-app pays P".
        /// </summary>
        public void Pay(IPaymentInfo paymentInfo) => _log.Add(_name + " pays " + paymentInfo.Offer.Product);
    }
}
