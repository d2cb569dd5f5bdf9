/*
 * Mega pack sale flow: Start it, then feed it offer, close and key results.
 */
using System;
using Monetization.ResultHandlers;

namespace Monetization.Wizards.Mega
{
    public interface IMegaPackSellingWizard : IOfferResultHandler, ICloseHandler, IEnterKeyResultHandler
    {
        event Action Completed;
        void Start();
    }
}
