/*
 * Contract of the remove branding selling machine: Fire takes a trigger plus optional parameters,
 * CurrentState reports the step, and events announce screens and checkout. Compared with the
 * premium pack contract, it has PayPalShoppingCartOpening for PayPal and no barrier or gift
 * events.
 */
using System;

namespace Monetization.Packs.RemoveBrandingWithFastSpring
{
    public interface IRemoveBrandingPackStateMachineWithFastSpring
    {
        event EventHandler OfferShow;
        event EventHandler DiscountOfferShow;
        event EventHandler EnterKeyShow;
        event EventHandler SuccessDialog;
        event EventHandler<OfferAcceptedEventArgs> PayPalShoppingCartOpening;
        event EventHandler<OfferAcceptedEventArgs> UrlFastspringOpening;
        event EventHandler<KeyChangedEventArgs> EnterKeyTyping;
        event EventHandler<KeyChangedEventArgs> EnterKeyAccept;
        event EventHandler<KeyChangedEventArgs> EnterKeyInstalled;
        event Action Completed;

        RemoveBrandingPackSellingStateWithFastSpring CurrentState { get; }

        void Fire(RemoveBrandingPackStateMachineTriggerWithFastSpring trigger, params object[] parameters);
    }
}
