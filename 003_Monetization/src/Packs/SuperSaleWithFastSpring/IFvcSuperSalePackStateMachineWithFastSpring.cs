/*
 * Declares the FvcSuperSale selling flow as seen from outside: callers push triggers through Fire
 * with optional extra arguments, read CurrentState, and subscribe to events named for each step
 * from the FastSpring checkout to completion.
 */
using System;

namespace Monetization.Packs.SuperSaleWithFastSpring
{
    public interface IFvcSuperSalePackStateMachineWithFastSpring
    {
        event EventHandler<OfferAcceptedEventArgs> UrlFastspringOpening;
        event EventHandler EnterKeyShow;
        event EventHandler SuccessDialog;
        event EventHandler<KeyChangedEventArgs> EnterKeyTyping;
        event EventHandler<KeyChangedEventArgs> EnterKeyAccept;
        event EventHandler<KeyChangedEventArgs> EnterKeyInstalled;
        event Action Completed;

        FvcSuperSalePackSellingStateWithFastSpring CurrentState { get; }

        void Fire(FvcSuperSalePackStateMachineTriggerWithFastSpring trigger, params object[] parameters);
    }
}
