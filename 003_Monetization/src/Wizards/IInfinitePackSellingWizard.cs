/*
 * Infinite pack sale flow: start it with or without a barrier, or call ShowEnterKeyInstalled; it
 * raises Completed when done.
 */
using System;
using Monetization.ResultHandlers;

namespace Monetization.Wizards
{
    public interface IInfinitePackSellingWizard : IOfferResultHandler, ICloseHandler, IEnterKeyResultHandler, IBarrierHandler
    {
        void StartWithoutBarrier();
        void Start();
        void ShowEnterKeyInstalled();

        event Action Completed;
    }
}
