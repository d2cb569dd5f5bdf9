/*
 * Runs one super sale pack sale as a state machine with UI callbacks. UI handler methods turn
 * clicks and key input into state machine triggers. The machine then raises events that the
 * private handlers answer by showing dialogs, checking or activating keys, or starting a
 * FastSpring payment. Start picks the first step: an installed pack shows its key, and otherwise
 * the stored offer's payment begins at once. Payments go in-app when the compatibility checker
 * allows it and through web FastSpring otherwise. The machine's own Completed event is forwarded
 * as the wizard's Completed.
 */
using System;
using Analytics;
using Analytics.Events.FVC;
using Common.Tools;
using Common.Tools.License;
using Monetization.Packs;
using Monetization.Packs.SuperSaleWithFastSpring;
using Monetization.Payments;
using Monetization.ResultHandlers;
using Monetization.Services;
using Monetization.Services.ReactivateKey;
using Monetization.Services.SuperSale;

namespace Monetization.Wizards.SuperSaleWithFastSpring
{
    /// <summary>
    /// Implements several handler interfaces so the UI service can route every button and key
    /// action back to this one object.
    /// </summary>
    public class FvcSuperSalePackSellingWizardWithFastSpring : IFvcSuperSalePackSellingWizardWithFastSpring, IOfferResultHandler,
        ICloseHandler, IEnterKeyResultHandler, ISuperSalePackSellingWizardSpy
    {
        private readonly IFvcSuperSalePackStateMachineWithFastSpring _fvcSuperSalePackStateMachine;
        private readonly IPack _superSalePack;
        private readonly ILicenseChecker _licenseChecker;
        private readonly IFvcSuperSalePackUiService _packSaleUiService;
        private readonly IPaymentSystem _inAppFastSpringPaymentSystem;
        private readonly IKeyActivationStatisticsSender _keyActivationStatisticsSender;
        private readonly IAnalytics _analytics;
        private readonly IPaymentSystem _fastSpringPaymentSystem;
        private readonly IReactivateKeyService _reactivateKeyService;
        private readonly IWebPaymentAnalyticsSender _paymentAnalyticsSender;
        private readonly IOffer _offer;
        private readonly ICompatibilityChecker _inAppCompatibilityChecker;

        public FvcSuperSalePackSellingWizardWithFastSpring(IPack superSalePack, ILicenseChecker licenseChecker,
            IFvcSuperSalePackStateMachineWithFastSpring fvcSuperSalePackStateMachine,
            IFvcSuperSalePackUiService packSaleUiService, IKeyActivationStatisticsSender keyActivationStatisticsSender, IAnalytics analytics,
            IPaymentSystem fastSpringPaymentSystem, IPaymentSystem inAppFastSpringPaymentSystem, ICompatibilityChecker inAppCompatibilityChecker,
            IReactivateKeyService reactivateKeyService, IWebPaymentAnalyticsSender paymentAnalyticsSender, IOffer offer)
        {
            _fvcSuperSalePackStateMachine = fvcSuperSalePackStateMachine;
            _superSalePack = superSalePack;
            _licenseChecker = licenseChecker;
            _packSaleUiService = packSaleUiService;
            _keyActivationStatisticsSender = keyActivationStatisticsSender;
            _analytics = analytics;
            _fastSpringPaymentSystem = fastSpringPaymentSystem;
            _inAppFastSpringPaymentSystem = inAppFastSpringPaymentSystem;
            _inAppCompatibilityChecker = inAppCompatibilityChecker;
            _reactivateKeyService = reactivateKeyService;
            _paymentAnalyticsSender = paymentAnalyticsSender;
            _offer = offer;

            // Registers this wizard as the callback target before the state machine events are
            // wired, so the view models are ready before any trigger fires.
            _packSaleUiService.InitializeViewModels(this, this);

            // Handlers are attached in the constructor, so Start must be called only after
            // construction finishes or the first event would have no listener.
            _fvcSuperSalePackStateMachine.UrlFastspringOpening += UrlFastspringOpening;
            _fvcSuperSalePackStateMachine.EnterKeyShow += KeyEnter;
            _fvcSuperSalePackStateMachine.EnterKeyTyping += KeyEnterTyping;
            _fvcSuperSalePackStateMachine.EnterKeyAccept += KeyEnterAccept;
            _fvcSuperSalePackStateMachine.SuccessDialog += ShowSuccessDialog;
            _fvcSuperSalePackStateMachine.EnterKeyInstalled += EnterKeyInstalled;
            // A lambda forwards the event, so handlers added to Completed after construction still
            // receive it.
            _fvcSuperSalePackStateMachine.Completed += () => Completed?.Invoke();
        }

        public event Action Completed;

        public FvcSuperSalePackSellingStateWithFastSpring State => _fvcSuperSalePackStateMachine.CurrentState;
        /// <summary>
        /// Explicit cast: throws InvalidCastException if the injected UI service does not also
        /// implement ISuperSalePackUiServiceSpy.
        /// </summary>
        public ISuperSalePackUiServiceSpy PackSaleUiService => (ISuperSalePackUiServiceSpy)_packSaleUiService;

        /// <summary>
        /// The offer screen is never shown first: an uninstalled pack goes straight to the payment
        /// trigger with the factory's offer, just as a card click would.
        /// </summary>
        public void Start()
        {
            if (_superSalePack.IsInstalled)
            {
                // The installed license key is passed along so the installed-key view can show it.
                _fvcSuperSalePackStateMachine.Fire(FvcSuperSalePackStateMachineTriggerWithFastSpring.EnterKeyInstalledShow, _superSalePack.GetLicense().Key);
            }
            else
            {
                _fvcSuperSalePackStateMachine.Fire(FvcSuperSalePackStateMachineTriggerWithFastSpring.OfferFastSpringButtonClicked, _offer);
            }
        }

        /// <summary>
        /// Handles the payment trigger: it sends analytics, opens a payment session, charges
        /// through one of the two FastSpring systems, then reports UrlOpened.
        /// </summary>
        private void UrlFastspringOpening(object sender, OfferAcceptedEventArgs offerAcceptedEventArgs)
        {
            SendAnalyticsOnPayWithCardButtonClicked(offerAcceptedEventArgs);
            // A new Guid per click gives each payment attempt its own session ID, so repeated
            // clicks yield distinct sessions.
            var paymentInfo = new PaymentInfo(Guid.NewGuid(), offerAcceptedEventArgs.Offer);
            // The null-conditional call lets the analytics sender be null; payment still proceeds.
            _paymentAnalyticsSender?.Send(paymentInfo.PaymentSessionId);

            if (_inAppCompatibilityChecker.IsCompatible())
            {
                _inAppFastSpringPaymentSystem.Pay(paymentInfo);
            }
            else
            {
                _fastSpringPaymentSystem.Pay(paymentInfo);
            }

            // Fired only after Pay returns, so the machine moves on only once the payment was
            // started by whichever system was chosen.
            _fvcSuperSalePackStateMachine.Fire(FvcSuperSalePackStateMachineTriggerWithFastSpring.UrlOpened);
        }

        private void SendAnalyticsOnPayWithCardButtonClicked(OfferAcceptedEventArgs offerAcceptedEventArgs)
        {
            _analytics.HandleEvent(new SuperSalePaymentButtonClickEvent("card"));
            // The offer type is recorded as text through ToString.
            _analytics.HandleEvent(new ClickPaymentButtonEvent("Super Sale Pack", "FS", offerAcceptedEventArgs.Offer.Type.ToString()));
        }

        private void KeyEnter(object sender, EventArgs e)
        {
            _analytics.HandleEvent(new ShowInsertKeyWindowEvent());
            _packSaleUiService.ShowEnterKey();
        }

        /// <summary>
        /// Runs on every key change: it validates the key with the UI input disabled, then applies
        /// the result to the reactivation service and to the view.
        /// </summary>
        private void KeyEnterTyping(object sender, KeyChangedEventArgs e)
        {
            // Set inside the delegate; this depends on ExecuteInDisabledKeyEnterContext running
            // the delegate before it returns, or null would reach the two calls below.
            KeyValidationResult keyValidationResult = null;
            _packSaleUiService.ExecuteInDisabledKeyEnterContext(() =>
                                                                keyValidationResult = _licenseChecker.CheckKey(e.Key, true));
            _reactivateKeyService.HandleKeyValidationResult(keyValidationResult);
            _packSaleUiService.ApplyKeyValidationResult(keyValidationResult);
        }

        /// <summary>
        /// Activation comes before the success trigger, so the pack is already licensed when the
        /// success dialog appears; the enter-key window is closed last.
        /// </summary>
        private void KeyEnterAccept(object sender, KeyChangedEventArgs e)
        {
            _superSalePack.Activate(e.Key);
            // Statistics are optional: a null sender skips reporting but not activation.
            _keyActivationStatisticsSender?.SendKeyActivation(e.Key);
            _fvcSuperSalePackStateMachine.Fire(FvcSuperSalePackStateMachineTriggerWithFastSpring.SuccessDialogShow);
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

        public void HandleClose()
        {
            _fvcSuperSalePackStateMachine.Fire(FvcSuperSalePackStateMachineTriggerWithFastSpring.CloseClicked);
        }

        public void HandleAlreadyHaveKey()
        {
            _fvcSuperSalePackStateMachine.Fire(FvcSuperSalePackStateMachineTriggerWithFastSpring.OfferAlreadyHaveKeyClicked);
        }

        /// <summary>
        /// PayPal is not offered in this wizard; any call throws NotSupportedException.
        /// </summary>
        public void HandlePayWithPayPal(IOffer offer)
        {
            throw new NotSupportedException();
        }

        public void HandlePayWithCard(IOffer offer)
        {
            _fvcSuperSalePackStateMachine.Fire(FvcSuperSalePackStateMachineTriggerWithFastSpring.OfferFastSpringButtonClicked, offer);
        }

        public void HandleKeyChanged(string key)
        {
            _fvcSuperSalePackStateMachine.Fire(FvcSuperSalePackStateMachineTriggerWithFastSpring.EnterKeyTyping, key);
        }

        public void HandleEnteredKeyAccept(string key)
        {
            _fvcSuperSalePackStateMachine.Fire(FvcSuperSalePackStateMachineTriggerWithFastSpring.EnterKeyAccept, key);
        }

        public void HandleGetKeyLink()
        {
        }

        /// <summary>
        /// Unlike typed keys, a reactivated key is activated directly without firing a trigger, so
        /// the state machine does not move and no success dialog is shown. If reactivation fails,
        /// nothing happens.
        /// </summary>
        public void HandleReactivateKeyLink(string key)
        {
            if (_reactivateKeyService.TryReactivateKey(key))
            {
                _superSalePack.Activate(key);
                _keyActivationStatisticsSender?.SendKeyActivation(key);
                _packSaleUiService.CloseEnterKey();
            }
        }

        public void HandleGetFreeKeyLink(string key)
        {
            _fvcSuperSalePackStateMachine.Fire(FvcSuperSalePackStateMachineTriggerWithFastSpring.EnterKeyGetKey, key);
        }
    }
}
