/*
 * Exposes only two events: the user closed the barrier, or the user accepted its offer.
 */
using System;

namespace Monetization.ViewModels
{
    public interface IBarrierViewModel
    {
        event Action ClosePressed;

        event Action AcceptOfferPressed;
    }
}
