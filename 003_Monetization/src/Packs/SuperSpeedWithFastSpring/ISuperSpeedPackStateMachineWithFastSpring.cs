/*
 * Declares the SuperSpeed pack selling flow, which offers both a PayPal and a FastSpring checkout
 * plus a discount offer. Callers fire SuperSpeedPackStateMachineTriggerWithFastSpring values, read
 * the current SuperSpeedPackSellingStateWithFastSpring, and subscribe to the events for each step.
 */
using System;

namespace Monetization.Packs.SuperSpeedWithFastSpring
{
    public interface ISuperSpeedPackStateMachineWithFastSpring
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

        SuperSpeedPackSellingStateWithFastSpring CurrentState { get; }

        /// <summary>
        /// Because of params, a call with no extra arguments passes an empty array.
        /// </summary>
        void Fire(SuperSpeedPackStateMachineTriggerWithFastSpring trigger, params object[] parameters);
    }
}
