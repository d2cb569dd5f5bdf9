/*
 * Every CreatePackStateViewModel call builds a new pack window view model from the form texts and
 * design, with three new screens. These are an offer screen listing the offers with the form and
 * feature texts, a discount offer screen from DiscountOfferViewModelFactory, and a key entry
 * screen with the key validation texts. Nothing is cached, so each call gives screens with fresh
 * state, including a fresh discount countdown. ShouldShowOfferCrossOnSuccess is only stored here;
 * PackSaleUiService reads it when it shows the success dialog.
 */
using System.Collections.Generic;
using Monetization.Payments;
using Monetization.Services.DesignProviders;
using Monetization.Services.TextProviders;
using Monetization.Services.TextProviders.PackFeatures;
using Monetization.Services.TextProviders.PackForms;
using Monetization.ViewModels;

namespace Monetization.Services
{
    /// <summary>
    /// Builds the pack window with its offer, discount offer and key entry screens.
    /// </summary>
    public class PackViewModelsFactory
    {
        private readonly IKeyValidationTextProvider _keyValidationTextProvider;
        private readonly IPackFormsTextProvider _formsTextProvider;
        private readonly IPackFeaturesTextProvider _featuresTextProvider;
        private readonly IOfferDesignProvider _offerDesignProvider;
        private readonly DiscountOfferViewModelFactory _discountOfferViewModelFactory;
        /// <summary>
        /// Handed unchanged to each offer screen this factory builds.
        /// </summary>
        private readonly IEnumerable<IOffer> _offers;

        /// <summary>
        /// shouldShowOfferCrossOnSuccess tells whether the window's close button stays visible
        /// while the success dialog shows.
        /// </summary>
        public PackViewModelsFactory(IKeyValidationTextProvider keyValidationTextProvider, IPackFormsTextProvider formsTextProvider,
            IPackFeaturesTextProvider featuresTextProvider, IOfferDesignProvider offerDesignProvider,
            DiscountOfferViewModelFactory discountOfferViewModelFactory, IEnumerable<IOffer> offers, bool shouldShowOfferCrossOnSuccess = true)
        {
            _keyValidationTextProvider = keyValidationTextProvider;
            _formsTextProvider = formsTextProvider;
            _featuresTextProvider = featuresTextProvider;
            _offerDesignProvider = offerDesignProvider;
            _discountOfferViewModelFactory = discountOfferViewModelFactory;
            _offers = offers;
            ShouldShowOfferCrossOnSuccess = shouldShowOfferCrossOnSuccess;
        }

        /// <summary>
        /// A false value hides the window's close button while the success dialog shows; the
        /// default true keeps it visible.
        /// </summary>
        public bool ShouldShowOfferCrossOnSuccess { get; }

        public IPackStateViewModel CreatePackStateViewModel()
        {
            return new PackStateViewModel(_formsTextProvider, _offerDesignProvider)
            {
                OfferViewModel = new OfferViewModel(_offers, _formsTextProvider, _featuresTextProvider),
                DiscountOfferViewModel = _discountOfferViewModelFactory.CreateViewModel(),
                EnterKeyViewModel = new EnterKeyViewModel(_keyValidationTextProvider)
            };
        }
    }
}
