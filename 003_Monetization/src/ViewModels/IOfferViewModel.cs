/*
 * Contract for a multi-offer view: the offers, which offer type is selected, and a list of pack
 * features that may be hidden.
 */
using System.Collections.Generic;
using Monetization.Payments;
using Monetization.Wizards;

namespace Monetization.ViewModels
{
    public interface IOfferViewModel : IOfferViewModelBase, IViewModelWithVisibility
    {
        IEnumerable<IOffer> Offers { get; }
        OfferType SelectedOfferType { get; set; }
        bool IsPackFeaturesVisible { get;}
        List<string> PackFeatures { get; }
    }
}
