/*
 * Exit-offer sale flow contract: one Start method, result handlers, and separate events for
 * completion, declining and accepting.
 */
using System;
using Monetization.ResultHandlers;

namespace Monetization.Wizards.ExitOffer
{
    public interface IPackThroughExitOfferSellingWizard: IOfferResultHandler, ICloseHandler, IEnterKeyResultHandler
    {
        event Action Completed;
        event Action OfferDeclined;
        event Action OfferAccepted;

        void Start();
    }
}
