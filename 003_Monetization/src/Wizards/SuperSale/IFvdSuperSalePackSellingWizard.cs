/*
 * Fvd super-sale pack flow: Start it, feed it offer, close and key results, and read its State.
 */
using System;
using Monetization.ResultHandlers;
using Monetization.Packs.SuperSale;

namespace Monetization.Wizards.SuperSale
{
    public interface IFvdSuperSalePackSellingWizard : IOfferResultHandler, ICloseHandler, IEnterKeyResultHandler
    {
        event Action Completed;
        
        void Start();

        FvdSuperSalePackSellingState State { get; }
    }
}
