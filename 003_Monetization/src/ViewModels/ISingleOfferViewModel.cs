/*
 * Offer view bound to exactly one offer, with the shared payment commands.
 */
using Monetization.Payments;

namespace Monetization.ViewModels
{
    public interface ISingleOfferViewModel : IOfferViewModelBase, IViewModelWithVisibility
    {
        IOffer Offer { get; }
    }
}
