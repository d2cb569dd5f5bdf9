/*
 * Tells OfferShow subscribers whether the barrier screen was shown before the offer.
 */
using System;

namespace Monetization.Packs
{
    public class OfferShownEventArgs : EventArgs
    {
        public OfferShownEventArgs(bool barrierWasShown)
        {
            BarrierWasShown = barrierWasShown;
        }

        public bool BarrierWasShown { get; }
    }
}
