/*
 * Declares the Web pack selling flow, with PayPal and FastSpring checkouts and a discount offer.
 * Its events and Fire signature mirror the SuperSpeed interface, but it takes the Web state and
 * trigger enums, so the two types cannot be swapped.
 */
using System;

namespace Monetization.Packs.WebWithFastSpring
{
    public interface IWebPackStateMachineWithFastSpring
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

        WebPackSellingStateWithFastSpring CurrentState { get; }

        void Fire(WebPackStateMachineTriggerWithFastSpring trigger, params object[] parameters);
    }
}
