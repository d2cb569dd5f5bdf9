/*
 * Runs one web-pack sale, with a state machine deciding the next step and this class reacting to
 * its events. Those events show the offer, discount offer, key-entry and success screens through
 * the UI service, start PayPal or FastSpring payments, check and activate keys, and send
 * analytics. User actions arrive through the public Handle methods, which mostly just fire
 * triggers, so screen changes pass through the machine. Start fires the first trigger, and
 * Completed is raised when the machine reports completion. One session id per instance tags the
 * session-level analytics events.
 */
using System;
using Common.Features;
using Common.ReSharper.Annotations;
using Common.Tools;
using Common.Tools.License;
using Monetization.Packs;
using Monetization.Packs.WebWithFastSpring;
using Monetization.Payments;
using Monetization.ResultHandlers;
using Monetization.Services;
using Monetization.Services.AnalyticsSenders;
using Monetization.Services.ReactivateKey;
using Analytics;
using Analytics.Events.FVC;

namespace Monetization.Wizards.WebWithFastSpring
{
    public class WebPackSellingWizardWithFastSpring : IWebPackSellingWizardWithFastSpring, IOfferResultHandler, ICloseHandler,
        IEnterKeyResultHandler, IPackSellingWizardSpy
    {

        public event Action Completed;

        [NotNull] private readonly IPack _webPack;
        [NotNull] private readonly ILicenseChecker _licenseChecker;
        [NotNull] private readonly IWebPackStateMachineWithFastSpring _stateMachine;
        [NotNull] private readonly IPackSaleUiService _packSaleUiService;
        /// <summary>
        /// The only optional dependency; each use goes through ?., so a null sender just skips
        /// key-activation statistics.
        /// </summary>
        [CanBeNull] private readonly IKeyActivationStatisticsSender _keyActivationStatisticsSender;
        [NotNull] private readonly IAnalytics _analytics;
        [NotNull] private readonly IPaymentSystem _payPalPaymentSystem;
        [NotNull] private readonly ICompatibilityChecker _inAppCompatibilityChecker;
        [NotNull] private readonly IPaymentSystem _fastSpringPaymentSystem;
        [NotNull] private readonly IPaymentSystem _inAppFastSpringPaymentSystem;
        [NotNull] private readonly IReactivateKeyService _reactivateKeyService;
        [NotNull] private readonly IBusinessFeature _giraffeDisplayCondition;
        [NotNull] private readonly IOfferAnalyticsSender _offerAnalyticsSender;
        [NotNull] private readonly IDiscountOfferAnalyticsSender _discountOfferAnalyticsSender;
        /// <summary>
        /// Generated once per wizard and attached to the session-level analytics events, while each
        /// payment builds its own fresh Guid for PaymentInfo.
        /// </summary>
        private readonly Guid _wizardSessionId = Guid.NewGuid();

        /// <summary>
        /// The cast throws InvalidCastException if the injected UI service does not also implement
        /// IPackSaleUiServiceSpy.
        /// </summary>
        public IPackSaleUiServiceSpy PackSaleUiService => (IPackSaleUiServiceSpy) _packSaleUiService;

        public WebPackSellingWizardWithFastSpring([NotNull] IPack webPack,
            [NotNull] ILicenseChecker licenseChecker,
            [NotNull] IWebPackStateMachineWithFastSpring stateMachine,
            [NotNull] IPackSaleUiService packSaleUiService,
            [CanBeNull] IKeyActivationStatisticsSender keyActivationStatisticsSender,
            [NotNull] IAnalytics analytics,
            [NotNull] IPaymentSystem payPalPaymentSystem,
            [NotNull] IReactivateKeyService reactivateKeyService,
            [NotNull] IBusinessFeature giraffeDisplayCondition,
            [NotNull] IOfferAnalyticsSender offerAnalyticsSender,
            [NotNull] IDiscountOfferAnalyticsSender discountOfferAnalyticsSender,
            [NotNull] ICompatibilityChecker inAppCompatibilityChecker,
            [NotNull] IPaymentSystem fastSpringPaymentSystem,
            [NotNull] IPaymentSystem inAppFastSpringPaymentSystem)
        {
            _webPack = webPack;
            _licenseChecker = licenseChecker;
            _stateMachine = stateMachine;
            _packSaleUiService = packSaleUiService;
            _keyActivationStatisticsSender = keyActivationStatisticsSender;
            _analytics = analytics;
            _payPalPaymentSystem = payPalPaymentSystem;
            _inAppCompatibilityChecker = inAppCompatibilityChecker;
            _fastSpringPaymentSystem = fastSpringPaymentSystem;
            _inAppFastSpringPaymentSystem = inAppFastSpringPaymentSystem;
            _reactivateKeyService = reactivateKeyService;
            _giraffeDisplayCondition = giraffeDisplayCondition;
            _offerAnalyticsSender = offerAnalyticsSender;
            _discountOfferAnalyticsSender = discountOfferAnalyticsSender;
            // Passes this wizard for both handler roles, since it implements the offer, close and
            // key-entry handler interfaces that the view models report user actions to.
            _packSaleUiService.InitializeViewModels(this, this);

            // Each state-machine event maps to one private handler below; this class never removes
            // these subscriptions, so the machine keeps the wizard referenced while it lives.
            _stateMachine.OfferShow += ShowOffer;
            _stateMachine.DiscountOfferShow += ShowDiscountOffer;
            _stateMachine.EnterKeyShow += KeyEnter;
            _stateMachine.PayPalShoppingCartOpening += PayPalShoppingCartOpening;
            _stateMachine.UrlFastspringOpening += UrlFastspringOpening;
            _stateMachine.EnterKeyTyping += KeyEnterTyping;
            _stateMachine.EnterKeyAccept += KeyEnterAccept;
            _stateMachine.SuccessDialog += ShowSuccessDialog;
            _stateMachine.EnterKeyInstalled += EnterKeyInstalled;
            // Forwards the machine's completion through a lambda, so wizard subscribers are
            // notified without touching the machine; with no subscriber the null check skips the
            // call.
            _stateMachine.Completed += () => Completed?.Invoke();
        }

        #region States

        public WebPackSellingStateWithFastSpring State => _stateMachine.CurrentState;

        private void PayPalShoppingCartOpening(object sender, OfferAcceptedEventArgs offerAcceptedEventArgs)
        {
            // Payment starts first, then analytics, then UrlOpened; the analytics read State, so
            // they must run before the trigger is fired.
            var paymentInfo = new PaymentInfo(Guid.NewGuid(), offerAcceptedEventArgs.Offer);
            _payPalPaymentSystem.Pay(paymentInfo);

            SendAnalyticsOnPaypalButtonClicked(offerAcceptedEventArgs);
            _stateMachine.Fire(WebPackStateMachineTriggerWithFastSpring.UrlOpened);
        }

        private void UrlFastspringOpening(object sender, OfferAcceptedEventArgs offerAcceptedEventArgs)
        {
            // Here analytics are sent before paying, unlike the PayPal path, but still before
            // UrlOpened is fired, so State is read unchanged.
            SendAnalyticsOnPayWithCardButtonClicked(offerAcceptedEventArgs);
            var paymentInfo = new PaymentInfo(Guid.NewGuid(), offerAcceptedEventArgs.Offer);
            // Exactly one FastSpring system receives the PaymentInfo: the in-app one when the
            // compatibility check passes, otherwise the regular one.
            if (_inAppCompatibilityChecker.IsCompatible())
            {
                _inAppFastSpringPaymentSystem.Pay(paymentInfo);
            }
            else
            {
                _fastSpringPaymentSystem.Pay(paymentInfo);
            }
            
            _stateMachine.Fire(WebPackStateMachineTriggerWithFastSpring.UrlOpened);
        }
        
        private void KeyEnterTyping(object sender, KeyChangedEventArgs e)
        {
            // The result is captured through the closure because the check runs inside the
            // disabled key-entry context; it stays null if that action is not run, and the
            // reactivation service sees it before the UI does.
            KeyValidationResult keyValidationResult = null;
            _packSaleUiService.ExecuteInDisabledKeyEnterContext(
                () => { keyValidationResult = _licenseChecker.CheckKey(e.Key, true); });

            _reactivateKeyService.HandleKeyValidationResult(keyValidationResult);
            _packSaleUiService.ApplyKeyValidationResult(keyValidationResult);
        }

        private void KeyEnterAccept(object sender, KeyChangedEventArgs e)
        {
            // The pack is activated and statistics sent before SuccessDialogShow is fired, and the
            // key-entry window is closed only after that trigger.
            _webPack.Activate(e.Key);
            _keyActivationStatisticsSender?.SendKeyActivation(e.Key);
            _stateMachine.Fire(WebPackStateMachineTriggerWithFastSpring.SuccessDialogShow);
            _packSaleUiService.CloseEnterKey();
        }

        private void ShowSuccessDialog(object sender, EventArgs e)
        {
            _packSaleUiService.ShowSuccessDialog();
        }
        
        private void EnterKeyInstalled(object sender, KeyChangedEventArgs e)
        {
            _packSaleUiService.ShowEnterKeyInstalled(e.Key);
        }

        private void KeyEnter(object sender, EventArgs e)
        {
            _analytics.HandleEvent(new ShowInsertKeyWindowEvent());

            _packSaleUiService.ShowEnterKey();
        }

        private void ShowOffer(object sender, EventArgs e)
        {
            SendShowOfferEvent(PackType.WebPack.ToString());
            _packSaleUiService.ShowOffer();
        }

        private void ShowDiscountOffer(object sender, EventArgs e)
        {
            // When the display condition does not apply, no discount screen or analytics are shown
            // and HandleClose fires CloseClicked, ending the sale as if the user had closed it.
            if (_giraffeDisplayCondition.IsApplicable())
            {
                SendShowDiscountOfferEvent(PackType.WebPack.ToString());
                _packSaleUiService.ShowDiscountOffer();
                return;
            }

            HandleClose();
        }

        /// <summary>
        /// closes wizard without sell
        /// </summary>
        public void HandleClose()
        {
            _stateMachine.Fire(WebPackStateMachineTriggerWithFastSpring.CloseClicked);
        }
        public void HandleAlreadyHaveKey()
        {
            _stateMachine.Fire(WebPackStateMachineTriggerWithFastSpring.OfferAlreadyHaveKeyClicked);
        }

        /// <summary>
        /// The chosen offer travels as the trigger's parameter; these Handle methods do nothing
        /// beyond firing triggers.
        /// </summary>
        public void HandlePayWithPayPal(IOffer offer)
        {
            _stateMachine.Fire(WebPackStateMachineTriggerWithFastSpring.OfferPayPalButtonClicked, offer);
        }

        /// <summary>
        /// sell with fastspring
        /// </summary>
        public void HandlePayWithCard(IOffer offer)
        {
            _stateMachine.Fire(WebPackStateMachineTriggerWithFastSpring.OfferFastSpringButtonClicked, offer);
        }

        public void HandleKeyChanged(string key)
        {
            _stateMachine.Fire(WebPackStateMachineTriggerWithFastSpring.EnterKeyTyping, key);
        }

        public void HandleEnteredKeyAccept(string key)
        {
            _stateMachine.Fire(WebPackStateMachineTriggerWithFastSpring.EnterKeyAccept, key);
        }

        public void HandleGetKeyLink()
        {
            _stateMachine.Fire(WebPackStateMachineTriggerWithFastSpring.EnterKeyGetKey);
        }

        /// <summary>
        /// Reactivation bypasses the state machine: a failed TryReactivateKey changes nothing,
        /// while success activates the pack, sends statistics and closes key entry directly, with
        /// no SuccessDialogShow trigger unlike KeyEnterAccept.
        /// </summary>
        public void HandleReactivateKeyLink(string key)
        {
            if (_reactivateKeyService.TryReactivateKey(key) == false)
            {
                return;
            }

            _webPack.Activate(key);
            _keyActivationStatisticsSender?.SendKeyActivation(key);

            _packSaleUiService.CloseEnterKey();
        }

        #endregion

        public void Start()
        {
            // Starts the sale by firing OfferShow on the machine, which the factory creates in its
            // Initial state.
            _stateMachine.Fire(WebPackStateMachineTriggerWithFastSpring.OfferShow);
        }

        public void ShowEnterKeyInstalled()
        {
            // GetLicense is called at each invocation, so the key passed with the trigger is the
            // one on the pack's current license.
            _stateMachine.Fire(WebPackStateMachineTriggerWithFastSpring.EnterKeyInstalledShow, _webPack.GetLicense().Key);
        }

        public void HandleGetFreeKeyLink(string key)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The offer is reported three ways: a session-tagged WebPackShowOfferEvent, a generic
        /// ShowPackOfferEvent labelled "Web Pack", and the offer analytics sender with the pack
        /// name.
        /// </summary>
        private void SendShowOfferEvent(string packName)
        {
            _analytics.HandleEvent(new WebPackShowOfferEvent(_wizardSessionId));
            _analytics.HandleEvent(new ShowPackOfferEvent("Web Pack", false));
            _offerAnalyticsSender.SendShowOfferEvent(packName);
        }

        private void SendShowDiscountOfferEvent(string packName)
        {
            // Mirrors SendShowOfferEvent for the discount offer, with the "Giraffe Web Pack" label
            // and the discount analytics sender.
            _analytics.HandleEvent(new GiraffeWebPackShowFormEvent(_wizardSessionId));
            _analytics.HandleEvent(new ShowPackOfferEvent("Giraffe Web Pack", false));
            _discountOfferAnalyticsSender.SendShowDiscountOfferEvent(packName);
        }

        private void SendAnalyticsOnPaypalButtonClicked(OfferAcceptedEventArgs offerAcceptedEventArgs)
        {
            // State separates the discount PayPal path from the regular one:
            // OpenPayPalUrlFromDiscount sends the Giraffe event and the discount sender, any other
            // state the regular pair, and both pass "paypal".
            if (State == WebPackSellingStateWithFastSpring.OpenPayPalUrlFromDiscount)
            {
                _analytics.HandleEvent(new GiraffeWebPackPayPalClickEvent(_wizardSessionId, offerAcceptedEventArgs.Offer.Type.ToString()));
                _discountOfferAnalyticsSender.SendPaySelectedDiscountEvent(offerAcceptedEventArgs.Offer, "paypal");
            }
            else
            {
                _analytics.HandleEvent(new WebPackPayPalClickEvent(_wizardSessionId, offerAcceptedEventArgs.Offer.Type.ToString()));
                _offerAnalyticsSender.SendPaySelectedEvent(offerAcceptedEventArgs.Offer, "paypal");
            }

            // The same State test picks the generic click event, for example ("Giraffe Web Pack",
            // "PP", offer type) in OpenPayPalUrlFromDiscount and ("Web Pack", "PP", offer type) in
            // any other state.
            var payPalClickEvent = State == WebPackSellingStateWithFastSpring.OpenPayPalUrlFromDiscount
                ? new ClickPaymentButtonEvent("Giraffe Web Pack", "PP", offerAcceptedEventArgs.Offer.Type.ToString())
                : new ClickPaymentButtonEvent("Web Pack", "PP", offerAcceptedEventArgs.Offer.Type.ToString());
            _analytics.HandleEvent(payPalClickEvent);
        }

        private void SendAnalyticsOnPayWithCardButtonClicked(OfferAcceptedEventArgs offerAcceptedEventArgs)
        {
            // The cart event is keyed by the offer's Product, while the click event below uses the
            // offer's Type.
            _analytics.HandleEvent(new StripeShoppingCartShowEvent(offerAcceptedEventArgs.Offer.Product.ToString()));

            // Only OpenFastSpringUrlFromDiscount gives the "Giraffe Web Pack" label; every other
            // state gives "Web Pack", with "Stripe" as the payment label in both.
            var stripeClickEvent = State == WebPackSellingStateWithFastSpring.OpenFastSpringUrlFromDiscount
                ? new ClickPaymentButtonEvent("Giraffe Web Pack", "Stripe", offerAcceptedEventArgs.Offer.Type.ToString())
                : new ClickPaymentButtonEvent("Web Pack", "Stripe", offerAcceptedEventArgs.Offer.Type.ToString());

            _analytics.HandleEvent(stripeClickEvent);
        }
    }
}
