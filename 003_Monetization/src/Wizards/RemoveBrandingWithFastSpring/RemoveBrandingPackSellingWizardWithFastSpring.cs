/*
 * Connects the purchase screens to a state machine and carries out what the machine asks for. Most
 * public Handle methods only fire a trigger. The machine answers with events such as OfferShow or
 * UrlFastspringOpening, which are served by the private handlers subscribed in the constructor;
 * some of those handlers fire a follow-up trigger such as UrlOpened or SuccessDialogShow. The
 * payment analytics read State, so both opening handlers send them before UrlOpened is fired.
 * HandleReactivateKeyLink is the one path that activates the pack without firing a trigger.
 */
using System;
using Analytics;
using Analytics.Events.FVC;
using Common.Features;
using Common.Tools;
using Common.Tools.License;
using Monetization.Packs;
using Monetization.Packs.RemoveBrandingWithFastSpring;
using Monetization.Payments;
using Monetization.ResultHandlers;
using Monetization.Services;
using Monetization.Services.AnalyticsSenders;
using Monetization.Services.ReactivateKey;

namespace Monetization.Wizards.RemoveBrandingWithFastSpring
{
    /// <summary>
    /// Drives the remove branding pack's selling flow as the Super Speed wizard drives its own.
    /// Start raises Started, and Completed carries the purchase-form source the wizard was made
    /// for.
    /// </summary>
    public class RemoveBrandingPackSellingWizardWithFastSpring : IRemoveBrandingPackSellingWizardWithFastSpring, IOfferResultHandler, ICloseHandler, IEnterKeyResultHandler, IPackSellingWizardSpy
    {
        private readonly IPack _removeBrandingPack;
        private readonly ILicenseChecker _licenseChecker;
        private readonly IRemoveBrandingPackStateMachineWithFastSpring _stateMachine;
        private readonly IPackSaleUiService _packSaleUiService;
        private readonly IKeyActivationStatisticsSender _keyActivationStatisticsSender;
        private readonly IAnalytics _analytics;
        /// <summary>
        /// PayPal payments always go through this one system. Card payments choose between the two
        /// FastSpring systems on each click.
        /// </summary>
        private readonly IPaymentSystem _payPalPaymentSystem;
        private readonly IPaymentSystem _fastSpringPaymentSystem;
        private readonly IPaymentSystem _inAppFastspringPaymentSystem;
        private readonly ICompatibilityChecker _inAppCompatibilityChecker;
        private readonly IReactivateKeyService _reactivateKeyService;
        /// <summary>
        /// Checked each time the machine asks for the discount offer. When it is not applicable,
        /// the discount screen is skipped and the flow is closed.
        /// </summary>
        private readonly IBusinessFeature _giraffeDisplayCondition;
        private readonly IOfferAnalyticsSender _offerAnalyticsSender;
        private readonly IDiscountOfferAnalyticsSender _discountOfferAnalyticsSender;
        private readonly RemoveBrandingPackPurchaseFormSource _purchaseFormSource;

        public event Action<RemoveBrandingPackPurchaseFormSource> Completed;
        public event Action Started;

        public RemoveBrandingPackSellingStateWithFastSpring State => _stateMachine.CurrentState;

        /// <summary>
        /// The cast throws InvalidCastException on access if the injected UI service does not also
        /// implement IPackSaleUiServiceSpy.
        /// </summary>
        public IPackSaleUiServiceSpy PackSaleUiService => (IPackSaleUiServiceSpy)_packSaleUiService;

        public RemoveBrandingPackSellingWizardWithFastSpring
        (IPack removeBrandingPack, 
        ILicenseChecker licenseChecker, 
        IRemoveBrandingPackStateMachineWithFastSpring stateMachine, 
        IPackSaleUiService packSaleUiService, 
        IKeyActivationStatisticsSender keyActivationStatisticsSender, 
        IAnalytics analytics, 
        IPaymentSystem payPalPaymentSystem, 
        IReactivateKeyService reactivateKeyService,
        IBusinessFeature giraffeDisplayCondition, 
        IPaymentParametersBuilder paymentParametersBuilder,
        RemoveBrandingPackPurchaseFormSource purchaseFormSource,
        IOfferAnalyticsSender offerAnalyticsSender, 
        IDiscountOfferAnalyticsSender discountOfferAnalyticsSender,
        ICompatibilityChecker inAppCompatibilityChecker,
        IPaymentSystem fastSpringPaymentSystem,
        IPaymentSystem inAppFastspringPaymentSystem)
        {
            _removeBrandingPack = removeBrandingPack;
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
            _purchaseFormSource = purchaseFormSource;

            // The UI service receives this wizard twice, once for each handler role the wizard
            // fills.
            _packSaleUiService.InitializeViewModels(this, this);

            // Each machine event is served by one private handler below. The subscriptions are
            // never removed, so the machine holds a reference to this wizard.
            _stateMachine.OfferShow += ShowOffer;
            _stateMachine.DiscountOfferShow += ShowDiscountOffer;
            _stateMachine.EnterKeyShow += KeyEnter;
            _stateMachine.PayPalShoppingCartOpening += PayPalShoppingCartOpening;
            _stateMachine.UrlFastspringOpening += UrlFastspringOpening;
            _stateMachine.EnterKeyTyping += KeyEnterTyping;
            _stateMachine.EnterKeyAccept += KeyEnterAccept;
            _stateMachine.SuccessDialog += ShowSuccessDialog;
            _stateMachine.EnterKeyInstalled += EnterKeyInstalled;
            // The machine's parameterless Completed is re-raised with the stored purchase form
            // source, and nothing happens if no one listens.
            _stateMachine.Completed += () => Completed?.Invoke(_purchaseFormSource);
        }

        private void ShowOffer(object sender, EventArgs e)
        {
            // PackType.RemoveBranding.ToString() yields the enum member's name, which only the
            // offer analytics sender receives.
            SendShowOfferEvent(PackType.RemoveBranding.ToString());
            _packSaleUiService.ShowOffer();
        }

        private void ShowDiscountOffer(object sender, EventArgs e)
        {
            // When the discount condition is not applicable, the discount screen is never shown.
            // HandleClose fires CloseClicked, just as a user close would.
            if (_giraffeDisplayCondition.IsApplicable())
            {
                SendShowDiscountOfferEvent(PackType.RemoveBranding.ToString());
                _packSaleUiService.ShowDiscountOffer();
                return;
            }

            HandleClose();
        }

        private void KeyEnter(object sender, EventArgs e)
        {
            // The insert-key analytics event is sent every time the key screen is shown, before
            // showing it.
            _analytics.HandleEvent(new ShowInsertKeyWindowEvent());
            _packSaleUiService.ShowEnterKey();
        }

        private void PayPalShoppingCartOpening(object sender, OfferAcceptedEventArgs offerAcceptedEventArgs)
        {
            // A new Guid per click gives each PayPal attempt its own PaymentInfo id.
            PaymentInfo payment = new PaymentInfo(Guid.NewGuid(), offerAcceptedEventArgs.Offer);

            _payPalPaymentSystem.Pay(payment);

            // This must run before UrlOpened below, because it picks both its labels and its
            // events from the current State.
            SendAnalyticsOnPaypalButtonClicked(offerAcceptedEventArgs);
            
            // UrlOpened is fired as soon as Pay returns, and no payment result is awaited.
            _stateMachine.Fire(RemoveBrandingPackStateMachineTriggerWithFastSpring.UrlOpened);
        }

        private void KeyEnterTyping(object sender, KeyChangedEventArgs e)
        {
            KeyValidationResult keyValidationResult = null;

            // The result leaves the lambda through the captured local, which starts as null.
            _packSaleUiService.ExecuteInDisabledKeyEnterContext(() => keyValidationResult = _licenseChecker.CheckKey(e.Key, true));
            // The reactivation service sees the result before the screen does, the same order the
            // one-click wizard uses.
            _reactivateKeyService.HandleKeyValidationResult(keyValidationResult);

            _packSaleUiService.ApplyKeyValidationResult(keyValidationResult);
        }

        private void UrlFastspringOpening(object sender, OfferAcceptedEventArgs offerAcceptedEventArgs)
        {
            // Unlike the PayPal path, the click is logged before paying. On both paths, State is
            // read before UrlOpened is fired.
            SendAnalyticsOnPayWithCardButtonClicked(offerAcceptedEventArgs);

            PaymentInfo payment = new PaymentInfo(Guid.NewGuid(), offerAcceptedEventArgs.Offer);
            
            // Compatibility is checked again on every card click. When it fails, the regular
            // FastSpring system is used.
            if (_inAppCompatibilityChecker.IsCompatible())
            {
                _inAppFastspringPaymentSystem.Pay(payment);
            }
            else
            {
                _fastSpringPaymentSystem.Pay(payment);
            }     

            _stateMachine.Fire(RemoveBrandingPackStateMachineTriggerWithFastSpring.UrlOpened);
        }

        private void KeyEnterAccept(object sender, KeyChangedEventArgs e)
        {
            // Activation and statistics come first, then the SuccessDialogShow trigger is fired,
            // and only after that is the key screen closed.
            _removeBrandingPack.Activate(e.Key);
            _keyActivationStatisticsSender?.SendKeyActivation(e.Key);

            _stateMachine.Fire(RemoveBrandingPackStateMachineTriggerWithFastSpring.SuccessDialogShow);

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

        /// <summary>
        /// ShowDiscountOffer also calls this when the discount condition fails, so a user close and
        /// a skipped discount share the CloseClicked trigger.
        /// </summary>
        public void HandleClose()
        {
            _stateMachine.Fire(RemoveBrandingPackStateMachineTriggerWithFastSpring.CloseClicked);
        }

        public void HandleAlreadyHaveKey()
        {
            _stateMachine.Fire(RemoveBrandingPackStateMachineTriggerWithFastSpring.OfferAlreadyHaveKeyClicked);
        }

        public void HandlePayWithPayPal(IOffer offer)
        {
            _stateMachine.Fire(RemoveBrandingPackStateMachineTriggerWithFastSpring.OfferPayPalButtonClicked, offer);
        }

        public void HandlePayWithCard(IOffer offer)
        {
            _stateMachine.Fire(RemoveBrandingPackStateMachineTriggerWithFastSpring.OfferFastSpringButtonClicked, offer);
        }

        /// <summary>
        /// Every key change becomes a trigger. Validation itself happens in KeyEnterTyping, when
        /// the machine raises EnterKeyTyping.
        /// </summary>
        public void HandleKeyChanged(string key)
        {
            _stateMachine.Fire(RemoveBrandingPackStateMachineTriggerWithFastSpring.EnterKeyTyping, key);
        }

        public void HandleEnteredKeyAccept(string key)
        {
            _stateMachine.Fire(RemoveBrandingPackStateMachineTriggerWithFastSpring.EnterKeyAccept, key);
        }

        public void HandleGetKeyLink()
        {
            _stateMachine.Fire(RemoveBrandingPackStateMachineTriggerWithFastSpring.EnterKeyGetKey);
        }

        public void HandleReactivateKeyLink(string key)
        {
            // Reactivation bypasses the machine. On success the pack is activated and the key
            // screen closed, but no trigger is fired, so no success dialog is requested. On
            // failure nothing happens and the screen stays open.
            if (_reactivateKeyService.TryReactivateKey(key))
            {
                _removeBrandingPack.Activate(key);
                _keyActivationStatisticsSender?.SendKeyActivation(key);

                _packSaleUiService.CloseEnterKey();
            }
        }

        public void HandleGetFreeKeyLink(string key)
        {
            // The get-free-key link is not offered by this flow, so invoking it throws
            // NotSupportedException.
            throw new NotSupportedException();
        }

        public void Start()
        {
            // Started is raised before the first trigger, so its listeners run before any screen
            // is requested.
            Started?.Invoke();
            // An installed pack goes straight to the installed-key screen with its license key and
            // skips the offer. GetLicense is only called in this branch.
            if (_removeBrandingPack.IsInstalled)
            {
                _stateMachine.Fire(RemoveBrandingPackStateMachineTriggerWithFastSpring.EnterKeyInstalledShow, _removeBrandingPack.GetLicense().Key);
            }
            else
            {
                _stateMachine.Fire(RemoveBrandingPackStateMachineTriggerWithFastSpring.OfferShow);
            }
        }

        private void SendShowOfferEvent(string packName)
        {
            _analytics.HandleEvent(new ShowPackOfferEvent("Remove Branding", false));

            _offerAnalyticsSender.SendShowOfferEvent(packName);
        }

        private void SendShowDiscountOfferEvent(string packName)
        {
            // The discount screen is reported under its own fixed name, distinct from the plain
            // offer's.
            _analytics.HandleEvent(new ShowPackOfferEvent("Giraffe Remove Branding", false));

            _discountOfferAnalyticsSender.SendShowDiscountOfferEvent(packName);
        }

        private void SendAnalyticsOnPaypalButtonClicked(OfferAcceptedEventArgs offerAcceptedEventArgs)
        {
            // Only OpenPayPalUrlFromDiscount counts as the discount, and any other state logs the
            // plain name. For example, in OpenPayPalUrlFromDiscount the event gets the discount
            // name, "PP" and the offer type's enum name.
            ClickPaymentButtonEvent @event = State == RemoveBrandingPackSellingStateWithFastSpring.OpenPayPalUrlFromDiscount
            ? new ClickPaymentButtonEvent("Giraffe Remove Branding", "PP", offerAcceptedEventArgs.Offer.Type.ToString())
            : new ClickPaymentButtonEvent("Remove Branding", "PP", offerAcceptedEventArgs.Offer.Type.ToString());

            _analytics.HandleEvent(@event);

            // The pay-selected event goes out only in the two PayPal states, each to its own
            // sender. In any other state, only the click event above is sent.
            if (State == RemoveBrandingPackSellingStateWithFastSpring.OpenPayPalUrlFromDiscount)
            {
                _discountOfferAnalyticsSender.SendPaySelectedDiscountEvent(offerAcceptedEventArgs.Offer, "paypal");
            }

            if (State == RemoveBrandingPackSellingStateWithFastSpring.OpenPayPalUrl)
            {
                _offerAnalyticsSender.SendPaySelectedEvent(offerAcceptedEventArgs.Offer, "paypal");
            }
        }

        private void SendAnalyticsOnPayWithCardButtonClicked(OfferAcceptedEventArgs offerAcceptedEventArgs)
        {
            // Card clicks use the same two-way name choice with "FS". No pay-selected event is
            // sent from this path.
            ClickPaymentButtonEvent @event = State == RemoveBrandingPackSellingStateWithFastSpring.OpenFastSpringUrlFromDiscount
            ? new ClickPaymentButtonEvent("Giraffe Remove Branding", "FS", offerAcceptedEventArgs.Offer.Type.ToString())
            : new ClickPaymentButtonEvent("Remove Branding", "FS", offerAcceptedEventArgs.Offer.Type.ToString());

            _analytics.HandleEvent(@event);
        }
    }
}
