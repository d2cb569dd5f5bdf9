/*
 * Builds a new web-pack selling wizard on each CreateInstance call. The services passed once to
 * the constructor are shared by every wizard it creates, while the text providers, offers,
 * view-model factories, UI service and state machine are new for each instance. Regular and
 * discount offers come from the pack offers factory, fed by the subscription price provider. The
 * discount text combines that provider's discount with the discount offer's total price.
 * Everything is wired into a PackSaleUiService and a state machine starting in Initial, then
 * handed to the wizard.
 */
using Common.DravotoDialogs;
using Common.Services;
using Common.Tools;
using Common.Tools.License;
using Monetization.Packs;
using Monetization.Packs.WebWithFastSpring;
using Monetization.Payments;
using Monetization.Payments.PriceProvidersInterfaces;
using Monetization.Resources;
using Monetization.Services;
using Monetization.Services.AnalyticsSenders;
using Monetization.Services.DesignProviders;
using Monetization.Services.ReactivateKey;
using Monetization.Services.TextProviders;
using Monetization.Services.TextProviders.PackForms;
using Monetization.Services.TextProviders.PackFeatures;
using Analytics;
using Common.Features;

namespace Monetization.Wizards.WebWithFastSpring
{
    public class WebPackSellingWizardFactoryWithFastSpring : IWebPackSellingWizardFactoryWithFastSpring
    {
        private readonly IPack _webPack;
        private readonly INavigator _navigator;
        private readonly ISubscriptionPricesProvider _subscriptionPricesProvider;
        private readonly IOfferCurrencyProvider _offerCurrencyProvider;
        private readonly IKeyValidationTextProvider _keyValidationTextProvider;
        private readonly ILicenseChecker _webPackLicenseChecker;
        private readonly INotifyDialogShower _dialogShower;
        private readonly IExecutor _asyncExecutor;
        private readonly IKeyActivationStatisticsSender _keyActivationStatisticsSender;
        private readonly IAnalytics _analytics;
        /// <summary>
        /// The three IPaymentSystem fields share one type, so they are told apart only by
        /// constructor position; swapping the PayPal, FastSpring or in-app arguments still compiles
        /// and sends payments to the wrong system.
        /// </summary>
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
        /// Only stores dependencies and builds nothing, so a failure in currency, price or offer
        /// lookup surfaces when CreateInstance runs, not here; the parameter order differs from the
        /// field order, with the compatibility checker and both FastSpring payment systems last.
        /// </summary>
        public WebPackSellingWizardFactoryWithFastSpring(IPack webPack, INavigator navigator,
            ISubscriptionPricesProvider subscriptionPricesProvider, IOfferCurrencyProvider offerCurrencyProvider,
            IKeyValidationTextProvider keyValidationTextProvider, ILicenseChecker webPackLicenseChecker,
            INotifyDialogShower dialogShower, IExecutor asyncExecutor,
            IKeyActivationStatisticsSender keyActivationStatisticsSender,
            IAnalytics analytics, IPaymentSystem payPalPaymentSystem,IReactivateKeyService reactivateKeyService,
            IBusinessFeature giraffeDisplayCondition, IPackOffersFactory packOffersFactory, IOfferDesignProvider offerDesignProvider,
            IOfferAnalyticsSender offerAnalyticsSender, IDiscountOfferAnalyticsSender discountOfferAnalyticsSender,
            ICompatibilityChecker inAppCompatibilityChecker, IPaymentSystem fastSpringPaymentSystem, IPaymentSystem inAppFastSpringPaymentSystem)
        {
            _webPack = webPack;
            _navigator = navigator;
            _subscriptionPricesProvider = subscriptionPricesProvider;
            _offerCurrencyProvider = offerCurrencyProvider;
            _keyValidationTextProvider = keyValidationTextProvider;
            _webPackLicenseChecker = webPackLicenseChecker;
            _dialogShower = dialogShower;
            _asyncExecutor = asyncExecutor;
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

        public IWebPackSellingWizardWithFastSpring CreateInstance()
        {
            var formsTextProvider = new WebPackFormsTextProvider();
            var featuresTextProvider = new WebPackFeaturesTextProvider();

            //offers
            var currency = _offerCurrencyProvider.GetCurrency();
            // The currency read just above is taken once per wizard, so the sign in the discount
            // text is the one current at creation; the regular offers come from the same
            // subscription price provider.
            var webPackOffers = _packOffersFactory.GetWebPackOffers(_subscriptionPricesProvider);
            // The subscription price provider must also implement IDiscountPriceProvider;
            // otherwise this cast throws InvalidCastException and no wizard is created.
            var discountPricesProvider = (IDiscountPriceProvider) _subscriptionPricesProvider;
            var webPackDiscountOffer = _packOffersFactory.GetDiscountWebPackOffer(discountPricesProvider);

            // The text is built from the CarambaForWebPack resource, the provider's discount, the
            // discount offer's TotalPrice and the currency sign, so the total it shows is the one
            // carried by webPackDiscountOffer.
            var discountOfferTextProvider = new GiraffeOfferTextProvider(
                Resources.Monetization.CarambaForWebPack,
                discountPricesProvider.GetDiscount(),
                webPackDiscountOffer.TotalPrice,
                currency.ToCurrencySign());
            // The discount view-model factory gets the same forms text provider that the pack
            // view-models factory receives below, so both share one set of form texts.
            var discountOfferViewModelFactory = new DiscountOfferViewModelFactory(webPackDiscountOffer,
                discountOfferTextProvider, formsTextProvider);

            //UI
            var webPackSaleUiService = new PackSaleUiService(
                new PackViewModelsFactory(_keyValidationTextProvider, formsTextProvider, featuresTextProvider,
                    _offerDesignProvider, discountOfferViewModelFactory, webPackOffers), _navigator, _dialogShower);

            // Arguments follow the wizard constructor's order, not this class's field order; the
            // state machine and UI service built here belong to this wizard alone, and the wizard
            // subscribes to the machine's events in its own constructor.
            return new WebPackSellingWizardWithFastSpring(
                _webPack,
                _webPackLicenseChecker,
                new WebPackStateMachineWithFastSpring(_asyncExecutor, WebPackSellingStateWithFastSpring.Initial),
                webPackSaleUiService,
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
    }
}
