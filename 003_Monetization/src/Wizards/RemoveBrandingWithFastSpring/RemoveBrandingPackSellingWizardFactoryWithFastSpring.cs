/*
 * Builds a fresh remove-branding selling wizard that offers FastSpring checkout, once for each
 * purchase form source. The constructor only stores the shared services it receives.
 * CreateInstance builds the per-call objects: text providers, regular and discount offers, the
 * discount offer text, and the view-model factory and UI service. It then passes them, a new state
 * machine and the stored services into the wizard. Offers and the currency are read when
 * CreateInstance is called, not when the factory is built, so each wizard shows the prices current
 * at that moment.
 */
using System.Diagnostics.CodeAnalysis;
using Analytics;
using Common.Features;
using Common.DravotoDialogs;
using Common.Services;
using Common.Tools;
using Common.Tools.License;
using Monetization.Packs;
using Monetization.Packs.RemoveBrandingWithFastSpring;
using Monetization.Payments;
using Monetization.Payments.PriceProvidersInterfaces;
using Monetization.Services;
using Monetization.Services.AnalyticsSenders;
using Monetization.Services.DesignProviders;
using Monetization.Services.ReactivateKey;
using Monetization.Services.TextProviders;
using Monetization.Services.TextProviders.PackForms;
using Monetization.Services.TextProviders.PackFeatures;

namespace Monetization.Wizards.RemoveBrandingWithFastSpring
{
    public class RemoveBrandingPackSellingWizardFactoryWithFastSpring : IRemoveBrandingPackSellingWizardFactoryWithFastSpring
    {
        /// <summary>
        /// The pack that the created wizard installs and checks; every wizard built by this factory
        /// shares this same instance.
        /// </summary>
        private readonly IPack _removeBrandingPack;

        private readonly INavigator _navigator;

        /// <summary>
        /// Used in two ways: it is passed to the offers factory for the regular offers, and it is
        /// also cast to IDiscountPriceProvider for the discount offer.
        /// </summary>
        private readonly ISubscriptionPricesProvider _subscriptionPricesProvider;
        private readonly IOfferCurrencyProvider _offerCurrencyProvider;
        private readonly IKeyValidationTextProvider _keyValidationTextProvider;
        private readonly ILicenseChecker _removeBrandingPackLicenseChecker;
        private readonly INotifyDialogShower _packActivationNotifyDialogShower;
        private readonly IExecutor _executor;
        private readonly IKeyActivationStatisticsSender _keyActivationStatisticsSender;
        private readonly IAnalytics _analytics;
        /// <summary>
        /// Three payment systems share the IPaymentSystem type, so only their constructor position
        /// tells them apart; swapping the PayPal, FastSpring and in-app FastSpring arguments would
        /// still compile but route payments wrongly.
        /// </summary>
        private readonly IPaymentSystem _payPalPaymentSystem;
        private readonly IReactivateKeyService _reactivateKeyService;
        /// <summary>
        /// Passed through to the wizard unchanged; this factory never evaluates it.
        /// </summary>
        private readonly IBusinessFeature _giraffeDisplayCondition;
        private readonly IPackOffersFactory _packOffersFactory;
        private readonly IPaymentParametersBuilder _paymentParametersBuilder;
        private readonly IOfferDesignProvider _getOfferDesignProvider;
        private readonly IOfferAnalyticsSender _offerAnalyticsSender;
        private readonly IDiscountOfferAnalyticsSender _discountOfferAnalyticsSender;
        private readonly ICompatibilityChecker _inAppCompatibilityChecker;
        private readonly IPaymentSystem _fastSpringPaymentSystem;
        private readonly IPaymentSystem _inAppFastSpringPaymentSystem;

        [SuppressMessage("ReSharper", "TooManyArguments")]
        public RemoveBrandingPackSellingWizardFactoryWithFastSpring(IPack removeBrandingPack,
                                                                   INavigator navigator,
                                                                   ISubscriptionPricesProvider subscriptionPricesProvider,
                                                                   IOfferCurrencyProvider offerCurrencyProvider,
                                                                   IKeyValidationTextProvider keyValidationTextProvider,
                                                                   ILicenseChecker removeBrandingPackLicenseChecker,
                                                                   INotifyDialogShower packActivationNotifyDialogShower,
                                                                   IExecutor executor, IKeyActivationStatisticsSender keyActivationStatisticsSender,
                                                                   IAnalytics analytics,
                                                                   IPaymentSystem payPalPaymentSystem,
                                                                   IReactivateKeyService reactivateKeyService,
                                                                   IBusinessFeature giraffeDisplayCondition,
                                                                   IPackOffersFactory packOffersFactory,
                                                                   IPaymentParametersBuilder paymentParametersBuilder,
                                                                   IOfferDesignProvider getOfferDesignProvider,
                                                                   IOfferAnalyticsSender offerAnalyticsSender,
                                                                   IDiscountOfferAnalyticsSender discountOfferAnalyticsSender,
                                                                   ICompatibilityChecker inAppCompatibilityChecker,
                                                                   IPaymentSystem fastSpringPaymentSystem,
                                                                   IPaymentSystem inAppFastSpringPaymentSystem)
        {
            _removeBrandingPack = removeBrandingPack;
            _navigator = navigator;
            _subscriptionPricesProvider = subscriptionPricesProvider;
            _offerCurrencyProvider = offerCurrencyProvider;
            _keyValidationTextProvider = keyValidationTextProvider;
            _removeBrandingPackLicenseChecker = removeBrandingPackLicenseChecker;
            _packActivationNotifyDialogShower = packActivationNotifyDialogShower;
            _executor = executor;
            _keyActivationStatisticsSender = keyActivationStatisticsSender;
            _analytics = analytics;
            _payPalPaymentSystem = payPalPaymentSystem;
            _reactivateKeyService = reactivateKeyService;
            _giraffeDisplayCondition = giraffeDisplayCondition;
            _offerAnalyticsSender = offerAnalyticsSender;
            _discountOfferAnalyticsSender = discountOfferAnalyticsSender;
            _inAppCompatibilityChecker = inAppCompatibilityChecker;
            _fastSpringPaymentSystem = fastSpringPaymentSystem;
            _inAppFastSpringPaymentSystem = inAppFastSpringPaymentSystem;
            _packOffersFactory = packOffersFactory;
            _paymentParametersBuilder = paymentParametersBuilder;
            _getOfferDesignProvider = getOfferDesignProvider;
        }

        public IRemoveBrandingPackSellingWizardWithFastSpring CreateInstance(RemoveBrandingPackPurchaseFormSource purchaseFormSource)
        {
            // Text providers are created anew on every call rather than injected, so each wizard
            // gets its own form and feature texts.
            var packTextProvidersFactory = new RemoveBrandingPackTextProvidersFactory();
            IPackFormsTextProvider packFormsTextProvider = packTextProvidersFactory.CreatePackFormsTextProvider();
            IPackFeaturesTextProvider packFeatureTextProvider = packTextProvidersFactory.CreatePackFeaturesTextProvider();

            // The currency is read once and used only to turn the discount total into a currency
            // sign for the discount offer text.
            var currency = _offerCurrencyProvider.GetCurrency();
            // The regular offers and the discount offer both come from the same prices provider,
            // so they share one price source.
            var offers = _packOffersFactory.GetRemoveBrandingPackOffers(_subscriptionPricesProvider);
            // Precondition: the injected subscription prices provider must also implement
            // IDiscountPriceProvider, or this explicit cast throws InvalidCastException and no
            // wizard is created.
            var discountPriceProvider = (IDiscountPriceProvider)_subscriptionPricesProvider;
            var discountOffer = _packOffersFactory.GetDiscountRemoveBrandingPackOffers(discountPriceProvider);

            // The discount percentage and the discounted total come from the same provider, so the
            // text matches the discount offer built just above.
            var giraffeOfferTextProvider = new GiraffeOfferTextProvider(Resources.Monetization.CarambaForRemoveBrandingPack,
                                                    discountPriceProvider.GetDiscount(),
                                                    discountOffer.TotalPrice, currency.ToCurrencySign());

            // Combines the discount offer with its texts so the pack view-model factory can show
            // it next to the regular offers.
            var discountOfferViewModelFactory = new DiscountOfferViewModelFactory(discountOffer,
                                                                                  giraffeOfferTextProvider,
                                                                                  packFormsTextProvider);

            // The UI service owns view-model creation, navigation and activation dialogs; the
            // wizard drives the UI only through it. The literal false is passed to the view-model
            // factory as-is.
            var removeBrandingPackSaleUiService =
                new PackSaleUiService(new PackViewModelsFactory(_keyValidationTextProvider, packFormsTextProvider,
                                                                packFeatureTextProvider, _getOfferDesignProvider,
                                                                discountOfferViewModelFactory, offers, false),
                                          _navigator, _packActivationNotifyDialogShower);
            // Each wizard gets its own state machine, starting at Initial on the shared executor,
            // so two wizards from this factory never share selling state.
            return new RemoveBrandingPackSellingWizardWithFastSpring(_removeBrandingPack,
                    _removeBrandingPackLicenseChecker,
                    new RemoveBrandingPackStateMachineWithFastSpring(_executor,
                               RemoveBrandingPackSellingStateWithFastSpring.Initial),
                    removeBrandingPackSaleUiService,
                    _keyActivationStatisticsSender, _analytics,
                    _payPalPaymentSystem, _reactivateKeyService,
                    _giraffeDisplayCondition, _paymentParametersBuilder,
                    purchaseFormSource,
                    _offerAnalyticsSender, _discountOfferAnalyticsSender, _inAppCompatibilityChecker,
                    _fastSpringPaymentSystem, _inAppFastSpringPaymentSystem);
        }
    }
}
