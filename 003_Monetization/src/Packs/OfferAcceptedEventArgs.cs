/*
 * Carries the IOffer that a purchase-button trigger passed, for the URL-opening events.
 */
using System;
using Monetization.Payments;

namespace Monetization.Packs
{
    public class OfferAcceptedEventArgs : EventArgs
    {
        public OfferAcceptedEventArgs(IOffer offer)
        {
            Offer = offer;
        }

        public IOffer Offer { get; }
    }
}
