using System.Globalization;
using Monetization.Model;
using Monetization.Model.FVC;
using Monetization.Payments;
using Monetization.Payments.PriceProvidersInterfaces;
using Monetization.Services.TextProviders;
using Monetization.Services.TextProviders.PackForms;
using Monetization.ViewModels;

namespace Monetization.Services.SuperSale
{
    /// <summary>
    /// Builds the super sale window with its offer and key entry screens. The price is written
    /// with the currency sign in the given culture. The key screen has no "get a key" link: the
    /// super sale flow has no offer screen for it to go back to.
    /// </summary>
    public class SuperSalePackViewModelsFactory
    {
        private readonly IKeyValidationTextProvider _keyValidationTextProvider;
        private readonly IPackFormsTextProvider _formsTextProvider;
        private readonly IOffer _offer;
        private readonly IOfferCurrencyProvider _offerCurrencyProvider;
        private readonly SuperSalePacksSetModel _packsSet;
        private readonly CultureInfo _cultureInfo;
        private readonly bool _isPayPalButtonVisible;

        public SuperSalePackViewModelsFactory(IKeyValidationTextProvider keyValidationTextProvider, IPackFormsTextProvider formsTextProvider,
            IOffer offer, IOfferCurrencyProvider offerCurrencyProvider, SuperSalePacksSetModel packsSet, CultureInfo cultureInfo,
            bool isPayPalButtonVisible)
        {
            _keyValidationTextProvider = keyValidationTextProvider;
            _formsTextProvider = formsTextProvider;
            _offer = offer;
            _offerCurrencyProvider = offerCurrencyProvider;
            _packsSet = packsSet;
            _cultureInfo = cultureInfo;
            _isPayPalButtonVisible = isPayPalButtonVisible;
        }

        public ISuperSalePackStateViewModel CreatePackStateViewModel()
        {
            var priceText = _offerCurrencyProvider.GetCurrency().ToCurrencySign() + _offer.TotalPrice.ToString("0.00", _cultureInfo);
            return new SuperSalePackStateViewModel(_formsTextProvider, _packsSet, priceText)
            {
                OfferViewModel = new SingleOfferViewModel(_offer, _formsTextProvider,
                    _isPayPalButtonVisible ? PaymentButtonCountsVariants.TwoButtons : PaymentButtonCountsVariants.OneButton),
                EnterKeyViewModel = new EnterKeyViewModel(_keyValidationTextProvider, false, false)
            };
        }
    }
}
