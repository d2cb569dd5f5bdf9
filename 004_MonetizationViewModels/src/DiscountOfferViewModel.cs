using System;
using Monetization.Model;
using Monetization.Payments;
using Monetization.Services.TextProviders;

namespace Monetization.ViewModels
{
    /// <summary>
    /// View model for the discount offer screen: one discounted offer with its text and the time
    /// the discount is counted down from.
    /// </summary>
    public class DiscountOfferViewModel : SingleOfferViewModel, IDiscountOfferViewModel
    {
        public DiscountOfferViewModel(IOffer offer, IDiscountOfferTextProvider textProvider, IPaymentsButtonTextProvider buttonTextProvider, TimeSpan countdownTime)
            : base(offer, buttonTextProvider, PaymentButtonCountsVariants.TwoButtons)
        {
            TextProvider = textProvider;
            CountdownTime = countdownTime;
        }

        public IDiscountOfferTextProvider TextProvider { get; }
        public TimeSpan CountdownTime { get; }
    }
}
