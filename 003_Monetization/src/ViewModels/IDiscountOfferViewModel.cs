/*
 * Contract for a view of one discounted offer, with its texts and a countdown, plus the payment
 * commands shared by all offer views.
 */
using System;
using Monetization.Services.TextProviders;
using Monetization.Payments;
using Monetization.Wizards;

namespace Monetization.ViewModels
{
    public interface IDiscountOfferViewModel : IOfferViewModelBase, IViewModelWithVisibility
    {
        IOffer Offer {get;}
        IDiscountOfferTextProvider TextProvider { get; }

        TimeSpan CountdownTime { get; }
    }
}
