/*
 * Creates super sale selling wizards that pay through FastSpring, either in the app or on the web.
 * The constructor stores the injected services. CreateInstance builds one super sale offer, then
 * wraps it in a view-model factory and UI service. It also creates a new state machine at its
 * Initial state. It then hands the offer, UI service, state machine and a subset of the stored
 * services to the wizard. The same offer instance goes to both the view models and the wizard, so
 * the offer shown is the one paid for.
 */
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Analytics;
using Common.DravotoDialogs;
using Common.Services;
using Common.Tools;
using Common.Tools.License;
using Monetization.Model.FVC;
using Monetization.Packs;
using Monetization.Packs.SuperSaleWithFastSpring;
using Monetization.Payments;
using Monetization.Payments.PriceProvidersInterfaces;
using Monetization.Services;
using Monetization.Services.AnalyticsSenders;
using Monetization.Services.ReactivateKey;
using Monetization.Services.SuperSale;
using Monetization.Services.TextProviders;
using Monetization.Services.TextProviders.PackForms;
using Monetization.ViewModels;

namespace Monetization.Wizards.SuperSaleWithFastSpring
{
    public class FvcSuperSalePackSellingWizardFactoryWithFastSpring : IFvcSuperSalePackSellingWizardFactoryWithFastSpring
    {
        private readonly IPack _superSalePack;
        private readonly INavigator _navigator;
        private readonly IKeyValidationTextProvider _keyValidationTextProvider;
        private readonly ILicenseChecker _licenseChecker;
        private readonly INotifyDialogShower _dialogShower;
        private readonly IExecutor _asyncExecutor;
        private readonly IKeyActivationStatisticsSender _keyActivationStatisticsSender;
        private readonly IAnalytics _analytics;
        /// <summary>
        /// Price source for the super sale offer, read through the offers factory on each
        /// CreateInstance call.
        /// </summary>
        private readonly IUnlimitedPriceProvider _superSalePriceProvider;
        private readonly IPaymentSystem _payPalPaymentSystem;
        /// <summary>
        /// Web FastSpring checkout; the wizard uses it when the in-app compatibility check fails.
        /// </summary>
        private readonly IPaymentSystem _fastSpringPaymentSystem;
        /// <summary>
        /// In-app FastSpring checkout, chosen by the wizard whenever the compatibility checker
        /// reports compatible.
        /// </summary>
        private readonly IPaymentSystem _inAppFastSpring;
        private readonly IReactivateKeyService _reactivateKeyService;
        private readonly IPackOffersFactory _packOffersFactory;
        private readonly IOfferCurrencyProvider _offerCurrencyProvider;
        private readonly IOfferAnalyticsSender _offerAnalyticsSender;
        /// <summary>
        /// Set model and culture are only used by the view-model factory to present the offer, not
        /// by the wizard itself.
        /// </summary>
        private readonly SuperSalePacksSetModel _superSalePackSetModel;
        private readonly CultureInfo _cultureInfo;
        private readonly IStripeShoppingCartViewModelFactory _stripeShoppingCartViewModelFactory;
        private readonly IWebPaymentAnalyticsSender _paymentAnalyticsSender;
        private readonly IPaymentParametersBuilder _paymentParametersBuilder;
        private readonly ICompatibilityChecker _inAppCompatibilityChecker;

        [SuppressMessage("ReSharper", "TooManyDependencies")]
        public FvcSuperSalePackSellingWizardFactoryWithFastSpring(IPack superSalePack, INavigator navigator
            , IKeyValidationTextProvider keyValidationTextProvider
            , ILicenseChecker licenseChecker
            , INotifyDialogShower dialogShower, IExecutor asyncExecutor
            , IKeyActivationStatisticsSender keyActivationStatisticsSender
            , IAnalytics analytics
            , IUnlimitedPriceProvider superSalePriceProvider
            , IPaymentSystem payPalPaymentSystem
            , IPaymentSystem fastSpringPaymentSystem
            , IPaymentSystem inAppFastSpring
            , ICompatibilityChecker inAppCompatibilityChecker
            , IReactivateKeyService reactivateKeyService
            , IPackOffersFactory packOffersFactory
            , IOfferCurrencyProvider offerCurrencyProvider
            , IOfferAnalyticsSender offerAnalyticsSender
            , SuperSalePacksSetModel superSalePackSetModel
            , CultureInfo cultureInfo
            , IStripeShoppingCartViewModelFactory stripeShoppingCartViewModelFactory
            , IWebPaymentAnalyticsSender paymentAnalyticsSender
            , IPaymentParametersBuilder paymentParametersBuilder)
        {
            _superSalePack = superSalePack;
            _navigator = navigator;
            _keyValidationTextProvider = keyValidationTextProvider;
            _licenseChecker = licenseChecker;
            _dialogShower = dialogShower;
            _asyncExecutor = asyncExecutor;
            _keyActivationStatisticsSender = keyActivationStatisticsSender;
            _analytics = analytics;
            _superSalePriceProvider = superSalePriceProvider;
            _payPalPaymentSystem = payPalPaymentSystem;
            _fastSpringPaymentSystem = fastSpringPaymentSystem;
            _inAppFastSpring = inAppFastSpring;
            _reactivateKeyService = reactivateKeyService;
            _packOffersFactory = packOffersFactory;
            _offerCurrencyProvider = offerCurrencyProvider;
            _offerAnalyticsSender = offerAnalyticsSender;
            _superSalePackSetModel = superSalePackSetModel;
            _cultureInfo = cultureInfo;
            _stripeShoppingCartViewModelFactory = stripeShoppingCartViewModelFactory;
            _paymentAnalyticsSender = paymentAnalyticsSender;
            _paymentParametersBuilder = paymentParametersBuilder;
            _inAppCompatibilityChecker = inAppCompatibilityChecker;
        }

        /// <summary>
        /// Each call yields an independent wizard with its own offer, UI service and state machine;
        /// nothing built here is cached between calls.
        /// </summary>
        public IFvcSuperSalePackSellingWizardWithFastSpring CreateInstance()
        {
            // Built once here and reused below, so the price shown in the view models and the
            // price charged by the wizard come from one object.
            IOffer offer = _packOffersFactory.GetSuperSalePackOffer(_superSalePriceProvider);
            // A new forms text provider is created for each wizard. The literal false is passed to
            // the view-model factory as-is.
            var fvcSuperSalePackUiService =
                new FvcSuperSalePackUiService(new SuperSalePackViewModelsFactory(_keyValidationTextProvider, new SuperSalePackFormsTextProvider(),
                    offer, _offerCurrencyProvider, _superSalePackSetModel, _cultureInfo,
                    false), _navigator, _dialogShower);
            // The state machine starts at Initial and runs on the injected executor; the wizard's
            // Start moves it out of that state.
            return new FvcSuperSalePackSellingWizardWithFastSpring(_superSalePack, _licenseChecker,
                                                          new FvcSuperSalePackStateMachineWithFastSpring(
                                                              _asyncExecutor,
                                                              FvcSuperSalePackSellingStateWithFastSpring.Initial),
                                                          fvcSuperSalePackUiService,
                                                          _keyActivationStatisticsSender, _analytics,
                                                          _fastSpringPaymentSystem, _inAppFastSpring, _inAppCompatibilityChecker, _reactivateKeyService,
                                                          _paymentAnalyticsSender, offer);
        }
    }
}
