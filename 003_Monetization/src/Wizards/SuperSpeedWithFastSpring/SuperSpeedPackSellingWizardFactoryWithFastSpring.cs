/*
 * Builds the SuperSpeed pack selling wizards from one set of injected services, and keeps no state
 * other than those readonly dependencies. CreateInstance assembles the full flow. It makes fresh
 * text providers, looks up the regular and discount offers, wraps them in view-model factories and
 * a PackSaleUiService, and passes these to the wizard with a new state machine that starts at
 * Initial. CreateOneClickToCheckoutInstance builds a shorter wizard around only the first regular
 * offer. That wizard gets the FastSpring payment systems but not the PayPal one, and an
 * AlreadyHaveKeyUiService in place of the full sale UI.
 */
using System.Linq;
using Analytics;
using Common.Features;
using Common.DravotoDialogs;
using Common.Services;
using Common.Tools;
using Common.Tools.License;
using Monetization.Packs;
using Monetization.Packs.SuperSpeed;
using Monetization.Packs.SuperSpeedWithFastSpring;
using Monetization.Payments;
using Monetization.Payments.PriceProvidersInterfaces;
using Monetization.Resources;
using Monetization.Services;
using Monetization.Services.AnalyticsSenders;
using Monetization.Services.DesignProviders;
using Monetization.Services.ReactivateKey;
using Monetization.Services.TextProviders;
using Monetization.Services.TextProviders.PackFeatures;
using Monetization.Services.TextProviders.PackForms;

namespace Monetization.Wizards.SuperSpeedWithFastSpring
{
    public class SuperSpeedPackSellingWizardFactoryWithFastSpring : ISuperSpeedPackSellingWizardFactoryWithFastSpring
    {
        private readonly IPack _superSpeedPack;
        private readonly INavigator _navigator;
        private readonly ISubscriptionPricesProvider _subscriptionPricesProvider;
        private readonly IOfferCurrencyProvider _offerCurrencyProvider;
        private readonly IKeyValidationTextProvider _keyValidationTextProvider;
        private readonly IAlreadyHaveKeyTextProvidersFactory _alreadyHaveKeyTextProvidersFactory;
        private readonly ILicenseChecker _superSpeedPackLicenseChecker;
        private readonly INotifyDialogShower _dialogShower;
        private readonly IExecutor _executor;
        private readonly IKeyActivationStatisticsSender _keyActivationStatisticsSender;
        private readonly IAnalytics _analytics;
        private readonly IPaymentSystem _payPalPaymentSystem;
        private readonly IPaymentSystem _fastSpringPaymentSystem;
        private readonly IPaymentSystem _inAppFastSpringPaymentSystem;
        private readonly ICompatibilityChecker _inAppCompatibilityChecker;
        private readonly IReactivateKeyService _reactivateKeyService;
        private readonly IBusinessFeature _giraffeDisplayCondition;
        private readonly IPackOffersFactory _packOffersFactory;
        private readonly IOfferDesignProvider _offerDesignProvider;
        private readonly IOfferAnalyticsSender _offerAnalyticsSender;
        private readonly IDiscountOfferAnalyticsSender _discountOfferAnalyticsSender;

        /// <summary>
        /// Three parameters share the IPaymentSystem type, so only their position tells PayPal,
        /// FastSpring and in-app FastSpring apart, and whoever registers or calls this constructor
        /// must keep that order. The order of the parameters also differs from the order of the
        /// fields.
        /// </summary>
        public SuperSpeedPackSellingWizardFactoryWithFastSpring
        (IPack superSpeedPack, 
        INavigator navigator, 
        ISubscriptionPricesProvider subscriptionPricesProvider, 
        IOfferCurrencyProvider offerCurrencyProvider, 
        IKeyValidationTextProvider keyValidationTextProvider, 
        IAlreadyHaveKeyTextProvidersFactory alreadyHaveKeyTextProvidersFactory, 
        ILicenseChecker superSpeedPackLicenseChecker, 
        INotifyDialogShower dialogShower, 
        IExecutor executor, 
        IKeyActivationStatisticsSender keyActivationStatisticsSender, 
        IAnalytics analytics, 
        IPaymentSystem payPalPaymentSystem,
        IReactivateKeyService reactivateKeyService, 
        IBusinessFeature giraffeDisplayCondition, 
        IPackOffersFactory packOffersFactory, 
        IOfferDesignProvider offerDesignProvider, 
        IOfferAnalyticsSender offerAnalyticsSender, 
        IDiscountOfferAnalyticsSender discountOfferAnalyticsSender,
        ICompatibilityChecker inAppCompatibilityChecker,
        IPaymentSystem fastSpringPaymentSystem,
        IPaymentSystem inAppFastSpringPaymentSystem)
        {
            _superSpeedPack = superSpeedPack;
            _navigator = navigator;
            _subscriptionPricesProvider = subscriptionPricesProvider;
            _offerCurrencyProvider = offerCurrencyProvider;
            _keyValidationTextProvider = keyValidationTextProvider;
            _alreadyHaveKeyTextProvidersFactory = alreadyHaveKeyTextProvidersFactory;
            _superSpeedPackLicenseChecker = superSpeedPackLicenseChecker;
            _dialogShower = dialogShower;
            _executor = executor;
            _keyActivationStatisticsSender = keyActivationStatisticsSender;
            _analytics = analytics;
            _payPalPaymentSystem = payPalPaymentSystem;
            _fastSpringPaymentSystem = fastSpringPaymentSystem;
            _inAppFastSpringPaymentSystem = inAppFastSpringPaymentSystem;
            _inAppCompatibilityChecker = inAppCompatibilityChecker;
            _reactivateKeyService = reactivateKeyService;
            _giraffeDisplayCondition = giraffeDisplayCondition;
            _packOffersFactory = packOffersFactory;
            _offerDesignProvider = offerDesignProvider;
            _offerAnalyticsSender = offerAnalyticsSender;
            _discountOfferAnalyticsSender = discountOfferAnalyticsSender;
        }

        /// <summary>
        /// Each call returns an independent wizard with its own UI service and state machine, so
        /// two wizards never share a state.
        /// </summary>
        public ISuperSpeedPackSellingWizardWithFastSpring CreateInstance()
        {
            // One forms text provider instance is given both to the discount view-model factory
            // and to the pack view-model factory, so both views draw their form texts from the
            // same object.
            SuperSpeedPackFormsTextProvider superSpeedPackFormsTextProvider = new SuperSpeedPackFormsTextProvider();

            SuperSpeedPackFeaturesTextProvider superSpeedPackFeaturesTextProvider = new SuperSpeedPackFeaturesTextProvider();

            // The currency is read on every call and used only for the currency sign in the
            // discount offer text.
            Currency currency = _offerCurrencyProvider.GetCurrency();

            var superSpeedPackOffers = _packOffersFactory.GetSuperSpeedPackOffers(_subscriptionPricesProvider);
            // The prices provider must also implement IDiscountPriceProvider. If it does not, this
            // cast throws InvalidCastException before any wizard is built.
            IDiscountPriceProvider discountPriceProvider = (IDiscountPriceProvider)_subscriptionPricesProvider;
            var discountSuperSpeedPackOffer = _packOffersFactory.GetDiscountSuperSpeedPackOffers(discountPriceProvider);

            // The discount banner text combines a resource string, the discount reported by the
            // price provider, the total price of the discount offer and the currency sign.
            GiraffeOfferTextProvider giraffeOfferTextProvider = new GiraffeOfferTextProvider(
                Monetization.Resources.Monetization.CarambaForSuperSpeedPack,
                discountPriceProvider.GetDiscount(),
                discountSuperSpeedPackOffer.TotalPrice,
                currency.ToCurrencySign());

            DiscountOfferViewModelFactory discountOfferViewModelFactory = new DiscountOfferViewModelFactory(
                discountSuperSpeedPackOffer,
                giraffeOfferTextProvider,
                superSpeedPackFormsTextProvider);

            // The discount view-model factory is nested here, so the pack view models can build
            // the discount offer view as well as the regular offers.
            PackViewModelsFactory packViewModelsFactory = new PackViewModelsFactory(
                _keyValidationTextProvider,
                superSpeedPackFormsTextProvider,
                superSpeedPackFeaturesTextProvider,
                _offerDesignProvider,
                discountOfferViewModelFactory,
                superSpeedPackOffers,
                shouldShowOfferCrossOnSuccess: false);

            PackSaleUiService packSaleUiService = new PackSaleUiService(packViewModelsFactory, _navigator, _dialogShower);

            // The state machine is created here with the shared executor and always starts in the
            // Initial state. The wizard only starts moving it once Start is called.
            return new SuperSpeedPackSellingWizardWithFastSpring(
                _superSpeedPack,
                _superSpeedPackLicenseChecker,
                new SuperSpeedPackStateMachineWithFastSpring
                (
                    _executor,
                    SuperSpeedPackSellingStateWithFastSpring.Initial),
                packSaleUiService,
                _keyActivationStatisticsSender,
                _analytics, 
                _payPalPaymentSystem,
                _reactivateKeyService,
                _giraffeDisplayCondition,
                _offerAnalyticsSender,
                _discountOfferAnalyticsSender,
                _inAppCompatibilityChecker,
                _fastSpringPaymentSystem,
                _inAppFastSpringPaymentSystem);
        }

        public IOneClickToCheckoutSellingWizard CreateOneClickToCheckoutInstance()
        {
            // Only the first regular offer is used here. First throws InvalidOperationException if
            // the offers factory returns no offers.
            var offer = _packOffersFactory.GetSuperSpeedPackOffers(_subscriptionPricesProvider).First();

            // The text provider type is fixed to SuperSpeed, so the already-have-key screen shows
            // SuperSpeed wording.
            IAlreadyHaveKeyTextProvider alreadyHaveKeyTextProvider = _alreadyHaveKeyTextProvidersFactory.Create(AlreadyHaveKeyTextProviderType.SuperSpeed);

            return new OneClickToCheckoutSellingWizard
            (
                _superSpeedPack,
                offer,
                _fastSpringPaymentSystem,
                _inAppFastSpringPaymentSystem,
                _inAppCompatibilityChecker,
                new AlreadyHaveKeyUiService(_navigator), 
                alreadyHaveKeyTextProvider,
                _superSpeedPackLicenseChecker,
                _reactivateKeyService,
                _keyActivationStatisticsSender,
                _dialogShower,
                _offerAnalyticsSender);
        }
    }
}
