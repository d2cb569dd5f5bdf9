/*
 * Runs the SuperSpeed pack sale as a two-way loop between a state machine and the UI. Public
 * Handle methods, which the view models call through the handler interfaces this class implements,
 * only fire triggers. The state machine answers by raising events, and the constructor wires each
 * event to a private handler that shows a screen, starts a payment, checks or activates a key, or
 * sends analytics. Some handlers fire a further trigger once their work is done, which moves the
 * flow on. Start picks the entry point: the installed-key screen if the pack is already installed,
 * otherwise the offer. Analytics labels are chosen by reading State, so they depend on which state
 * raised the event.
 */
using System;
using Analytics;
using Analytics.Events.FVC;
using Common.Features;
using Common.Services;
using Common.Tools;
using Common.Tools.License;
using DravotoCommon;
using Monetization.Packs;
using Monetization.Packs.SuperSpeed;
using Monetization.Packs.SuperSpeedWithFastSpring;
using Monetization.Payments;
using Monetization.ResultHandlers;
using Monetization.Services;
using Monetization.Services.AnalyticsSenders;
using Monetization.Services.ReactivateKey;
using Monetization.ViewModels;

namespace Monetization.Wizards.SuperSpeedWithFastSpring
{
    public class SuperSpeedPackSellingWizardWithFastSpring : ISuperSpeedPackSellingWizardWithFastSpring, IOfferResultHandler, ICloseHandler, IEnterKeyResultHandler, IPackSellingWizardSpy
    {
        private readonly IPack _superSpeedPack;
        private readonly ILicenseChecker _licenseChecker;
        private readonly ISuperSpeedPackStateMachineWithFastSpring _stateMachine;
        private readonly IPackSaleUiService _packSaleUiService;
        private readonly IKeyActivationStatisticsSender _keyActivationStatisticsSender;
        private readonly IAnalytics _analytics;
        private readonly IPaymentSystem _payPalPaymentSystem;
        private readonly IPaymentSystem _fastSpringPaymentSystem;
        private readonly IPaymentSystem _inAppFastspringPaymentSystem;
        private readonly ICompatibilityChecker _inAppCompatibilityChecker;
        private readonly IReactivateKeyService _reactivateKeyService;
        private readonly IBusinessFeature _giraffeDisplayCondition;
        private readonly IOfferAnalyticsSender _offerAnalyticsSender;
        private readonly IDiscountOfferAnalyticsSender _discountOfferAnalyticsSender;

        public event Action Completed;

        /// <summary>
        /// Exposes the state machine's current state, which the analytics methods use to tell the
        /// discount path from the regular path.
        /// </summary>
        public SuperSpeedPackSellingStateWithFastSpring State => _stateMachine.CurrentState;

        /// <summary>
        /// This cast throws InvalidCastException if the injected UI service does not also implement
        /// IPackSaleUiServiceSpy.
        /// </summary>
        public IPackSaleUiServiceSpy PackSaleUiService => (IPackSaleUiServiceSpy)_packSaleUiService;

        public SuperSpeedPackSellingWizardWithFastSpring
        (IPack superSpeedPack, 
        ILicenseChecker licenseChecker, 
        ISuperSpeedPackStateMachineWithFastSpring stateMachine, 
        IPackSaleUiService packSaleUiService, 
        IKeyActivationStatisticsSender keyActivationStatisticsSender, 
        IAnalytics analytics, 
        IPaymentSystem payPalPaymentSystem, 
        IReactivateKeyService reactivateKeyService,
        IBusinessFeature giraffeDisplayCondition, 
        IOfferAnalyticsSender offerAnalyticsSender, 
        IDiscountOfferAnalyticsSender discountOfferAnalyticsSender,
        ICompatibilityChecker inAppCompatibilityChecker,
        IPaymentSystem fastSpringPaymentSystem,
        IPaymentSystem inAppFastspringPaymentSystem)
        {
            _superSpeedPack = superSpeedPack;
            _licenseChecker = licenseChecker;
            _stateMachine = stateMachine;
            _packSaleUiService = packSaleUiService;
            _keyActivationStatisticsSender = keyActivationStatisticsSender;
            _analytics = analytics;
            _payPalPaymentSystem = payPalPaymentSystem;
            _fastSpringPaymentSystem = fastSpringPaymentSystem;
            _inAppFastspringPaymentSystem = inAppFastspringPaymentSystem;
            _inAppCompatibilityChecker = inAppCompatibilityChecker;
            _reactivateKeyService = reactivateKeyService;
            _giraffeDisplayCondition = giraffeDisplayCondition;
            _offerAnalyticsSender = offerAnalyticsSender;
            _discountOfferAnalyticsSender = discountOfferAnalyticsSender;

            // The wizard passes itself twice because it implements the result and close handler
            // interfaces the view models report back to.
            _packSaleUiService.InitializeViewModels(this, this);

            _stateMachine.OfferShow += ShowOffer;
            _stateMachine.DiscountOfferShow += ShowDiscountOffer;
            _stateMachine.EnterKeyShow += KeyEnter;
            _stateMachine.PayPalShoppingCartOpening += PayPalShoppingCartOpening;
            _stateMachine.UrlFastspringOpening += UrlFastspringOpening;
            _stateMachine.EnterKeyTyping += KeyEnterTyping;
            _stateMachine.EnterKeyAccept += KeyEnterAccept;
            _stateMachine.SuccessDialog += ShowSuccessDialog;
            _stateMachine.EnterKeyInstalled += EnterKeyInstalled;
           // The wizard's own Completed event is forwarded from the state machine. When nothing is
           // subscribed, the null-conditional call does nothing.
           _stateMachine.Completed += () => Completed?.Invoke();
        }

        private void ShowOffer(object sender, EventArgs e)
        {
            SendShowOfferEvent(PackType.SuperSpeed.ToString());
            _packSaleUiService.ShowOffer();
        }

        /// <summary>
        /// If the discount condition does not apply, the discount offer is skipped and CloseClicked
        /// is fired, exactly as if the user had closed it.
        /// </summary>
        private void ShowDiscountOffer(object sender, EventArgs e)
        {
            if (_giraffeDisplayCondition.IsApplicable())
            {
                SendShowDiscountOfferEvent(PackType.SuperSpeed.ToString());
                _packSaleUiService.ShowDiscountOffer();
                return;
            }

            HandleClose();
        }

        private void KeyEnter(object sender, EventArgs e)
        {
            _analytics.HandleEvent(new ShowInsertKeyWindowEvent());
            _packSaleUiService.ShowEnterKey();
        }

        /// <summary>
        /// The payment is made first, then analytics are sent while State still reflects the PayPal
        /// state, and only after that is UrlOpened fired, which may move the machine on. Each
        /// payment gets a new Guid.
        /// </summary>
        private void PayPalShoppingCartOpening(object sender, OfferAcceptedEventArgs offerAcceptedEventArgs)
        {
            PaymentInfo payment = new PaymentInfo(Guid.NewGuid(), offerAcceptedEventArgs.Offer);

            _payPalPaymentSystem.Pay(payment);

            SendAnalyticsOnPaypalButtonClicked(offerAcceptedEventArgs);
            
            _stateMachine.Fire(SuperSpeedPackStateMachineTriggerWithFastSpring.UrlOpened);
        }

        /// <summary>
        /// keyValidationResult is filled in by the closure. The next two calls rely on that action
        /// having run inside ExecuteInDisabledKeyEnterContext; if it did not run, they receive
        /// null.
        /// </summary>
        private void KeyEnterTyping(object sender, KeyChangedEventArgs e)
        {
            KeyValidationResult keyValidationResult = null;

            _packSaleUiService.ExecuteInDisabledKeyEnterContext(() => keyValidationResult = _licenseChecker.CheckKey(e.Key, true));
            _reactivateKeyService.HandleKeyValidationResult(keyValidationResult);

            _packSaleUiService.ApplyKeyValidationResult(keyValidationResult);
        }

        /// <summary>
        /// The in-app FastSpring system is used when the compatibility check passes, and the
        /// regular FastSpring system otherwise. Either way, UrlOpened is fired afterwards.
        /// </summary>
        private void UrlFastspringOpening(object sender, OfferAcceptedEventArgs offerAcceptedEventArgs)
        {
            SendAnalyticsOnPayWithCardButtonClicked(offerAcceptedEventArgs);

            PaymentInfo payment = new PaymentInfo(Guid.NewGuid(), offerAcceptedEventArgs.Offer);
            
            if (_inAppCompatibilityChecker.IsCompatible())
            {
                _inAppFastspringPaymentSystem.Pay(payment);
            }
            else
            {
                _fastSpringPaymentSystem.Pay(payment);
            }     

            _stateMachine.Fire(SuperSpeedPackStateMachineTriggerWithFastSpring.UrlOpened);
        }

        /// <summary>
        /// The key is activated before SuccessDialogShow is fired. The statistics sender may be
        /// null and is then skipped. The enter-key window is closed last, after the success dialog
        /// has been triggered.
        /// </summary>
        private void KeyEnterAccept(object sender, KeyChangedEventArgs e)
        {
            _superSpeedPack.Activate(e.Key);
            _keyActivationStatisticsSender?.SendKeyActivation(e.Key);

            _stateMachine.Fire(SuperSpeedPackStateMachineTriggerWithFastSpring.SuccessDialogShow);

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
            _stateMachine.Fire(SuperSpeedPackStateMachineTriggerWithFastSpring.CloseClicked);
        }

        public void HandleAlreadyHaveKey()
        {
            _stateMachine.Fire(SuperSpeedPackStateMachineTriggerWithFastSpring.OfferAlreadyHaveKeyClicked);
        }

        public void HandlePayWithPayPal(IOffer offer)
        {
            _stateMachine.Fire(SuperSpeedPackStateMachineTriggerWithFastSpring.OfferPayPalButtonClicked, offer);
        }

        public void HandlePayWithCard(IOffer offer)
        {
            _stateMachine.Fire(SuperSpeedPackStateMachineTriggerWithFastSpring.OfferFastSpringButtonClicked, offer);
        }

        public void HandleKeyChanged(string key)
        {
            _stateMachine.Fire(SuperSpeedPackStateMachineTriggerWithFastSpring.EnterKeyTyping, key);
        }

        public void HandleEnteredKeyAccept(string key)
        {
            _stateMachine.Fire(SuperSpeedPackStateMachineTriggerWithFastSpring.EnterKeyAccept, key);
        }

        public void HandleGetKeyLink()
        {
            _stateMachine.Fire(SuperSpeedPackStateMachineTriggerWithFastSpring.EnterKeyGetKey);
        }

        /// <summary>
        /// A successful reactivation activates the pack and closes the enter-key window directly,
        /// without firing a state machine trigger. When TryReactivateKey returns false, nothing
        /// happens.
        /// </summary>
        public void HandleReactivateKeyLink(string key)
        {
            if (_reactivateKeyService.TryReactivateKey(key))
            {
                _superSpeedPack.Activate(key);
                _keyActivationStatisticsSender?.SendKeyActivation(key);

                _packSaleUiService.CloseEnterKey();
            }
        }

        /// <summary>
        /// This wizard has no free-key path, so this handler always throws NotSupportedException.
        /// </summary>
        public void HandleGetFreeKeyLink(string key)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// An installed pack goes straight to the installed-key screen with its current license
        /// key; any other pack starts from the offer.
        /// </summary>
        public void Start()
        {
            if (_superSpeedPack.IsInstalled)
            {
                _stateMachine.Fire(SuperSpeedPackStateMachineTriggerWithFastSpring.EnterKeyInstalledShow, _superSpeedPack.GetLicense().Key);
            }
            else
            {
                _stateMachine.Fire(SuperSpeedPackStateMachineTriggerWithFastSpring.OfferShow);
            }
        }

        private void SendShowOfferEvent(string packName)
        {
            _analytics.HandleEvent(new ShowPackOfferEvent("Super Speed", false));

            _offerAnalyticsSender.SendShowOfferEvent(packName);
        }

        private void SendShowDiscountOfferEvent(string packName)
        {
            _analytics.HandleEvent(new ShowPackOfferEvent("Giraffe Super Speed", false));

            _discountOfferAnalyticsSender.SendShowDiscountOfferEvent(packName);
        }

        /// <summary>
        /// The click event is labelled "Giraffe Super Speed" in OpenPayPalUrlFromDiscount and
        /// "Super Speed" in any other state. The discount sender is called only from the discount
        /// state and the offer sender only from OpenPayPalUrl, so any other state sends neither of
        /// them.
        /// </summary>
        private void SendAnalyticsOnPaypalButtonClicked(OfferAcceptedEventArgs offerAcceptedEventArgs)
        {
            ClickPaymentButtonEvent @event = State == SuperSpeedPackSellingStateWithFastSpring.OpenPayPalUrlFromDiscount
            ? new ClickPaymentButtonEvent("Giraffe Super Speed", "PP", offerAcceptedEventArgs.Offer.Type.ToString())
            : new ClickPaymentButtonEvent("Super Speed", "PP", offerAcceptedEventArgs.Offer.Type.ToString());

            _analytics.HandleEvent(@event);

            if (State == SuperSpeedPackSellingStateWithFastSpring.OpenPayPalUrlFromDiscount)
            {
                _discountOfferAnalyticsSender.SendPaySelectedDiscountEvent(offerAcceptedEventArgs.Offer, "paypal");
            }

            if (State == SuperSpeedPackSellingStateWithFastSpring.OpenPayPalUrl)
            {
                _offerAnalyticsSender.SendPaySelectedEvent(offerAcceptedEventArgs.Offer, "paypal");
            }
        }

        /// <summary>
        /// The card path sends only the click event, with the label chosen from
        /// OpenFastSpringUrlFromDiscount. No pay-selected event goes to either sender here.
        /// </summary>
        private void SendAnalyticsOnPayWithCardButtonClicked(OfferAcceptedEventArgs offerAcceptedEventArgs)
        {
            ClickPaymentButtonEvent @event = State == SuperSpeedPackSellingStateWithFastSpring.OpenFastSpringUrlFromDiscount
            ? new ClickPaymentButtonEvent("Giraffe Super Speed", "FS", offerAcceptedEventArgs.Offer.Type.ToString())
            : new ClickPaymentButtonEvent("Super Speed", "FS", offerAcceptedEventArgs.Offer.Type.ToString());

            _analytics.HandleEvent(@event);
        }
    }
}
