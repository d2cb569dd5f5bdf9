/*
 * Stripe variant of the infinite pack flow, with the same start methods, result handlers and
 * Completed event as the plain one.
 */
using System;
using Monetization.ResultHandlers;

namespace Monetization.Wizards.InfinitePackWithStripe
{
    public interface IInfinitePackSellingWizardWithStripe : IOfferResultHandler, ICloseHandler, IEnterKeyResultHandler, IBarrierHandler
    {
        void StartWithoutBarrier();
        void Start();
        void ShowEnterKeyInstalled();

        event Action Completed;
    }
}
