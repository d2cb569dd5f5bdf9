/*
 * Contract of a premium pack selling machine: Fire takes a trigger plus optional parameters,
 * CurrentState reports the step, and events announce screens and checkout URLs. OfferShow reports
 * whether a barrier came first, URL events carry the offer, key events the key, and Completed has
 * no sender.
 */
using System;

namespace Monetization.Packs.Downloader
{
    public interface IPremiumPackStateMachine
    {
        event EventHandler<OfferAcceptedEventArgs> UrlFastspringOpening;
        event EventHandler<OfferAcceptedEventArgs> UrlPayPalOpening;
        event EventHandler BarrierShow;
        event EventHandler GiftShow;
        event EventHandler DiscountOfferShow;
        event EventHandler EnterKeyShow;
        event EventHandler SuccessDialog;
        event EventHandler<OfferShownEventArgs> OfferShow;
        event EventHandler<KeyChangedEventArgs> EnterKeyTyping;
        event EventHandler<KeyChangedEventArgs> EnterKeyAccept;
        event EventHandler<KeyChangedEventArgs> EnterKeyInstalled;
        event Action Completed;

        PremiumPackSellingState CurrentState { get; }

        void Fire(PremiumPackStateMachineTrigger trigger, params object[] parameters);
    }
}
