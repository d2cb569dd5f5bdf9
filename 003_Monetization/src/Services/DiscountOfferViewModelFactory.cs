/*
 * Builds discount offer screens for one offer, its text and its button captions. Every
 * CreateViewModel call returns a new view model that counts down from CountdownTime, fifteen
 * minutes, so each screen starts a full countdown.
 */
using System;
using Monetization.Payments;
using Monetization.Services.TextProviders;
using Monetization.ViewModels;

namespace Monetization.Services
{
    public class DiscountOfferViewModelFactory
    {
        /// <summary>
        /// The time the discount screen counts down from.
        /// </summary>
        public static readonly TimeSpan CountdownTime = TimeSpan.FromMinutes(15);

        private readonly IOffer _discountOffer;
        private readonly IDiscountOfferTextProvider _textProvider;
        private readonly IPaymentsButtonTextProvider _buttonTextProvider;

        public DiscountOfferViewModelFactory(IOffer discountOffer, IDiscountOfferTextProvider textProvider, IPaymentsButtonTextProvider buttonTextProvider)
        {
            _discountOffer = discountOffer;
            _textProvider = textProvider;
            _buttonTextProvider = buttonTextProvider;
        }

        public IDiscountOfferViewModel CreateViewModel()
        {
            // PackViewModelsFactory calls this once for each pack window it builds.
            return new DiscountOfferViewModel(_discountOffer, _textProvider, _buttonTextProvider, CountdownTime);
        }
    }
}
