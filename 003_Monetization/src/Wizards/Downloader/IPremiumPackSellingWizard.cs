/*
 * Contract for the premium pack sale flow: started with or without a barrier, it takes offer,
 * close, key, barrier and gift results and reports completion.
 */
using System;
using Monetization.ResultHandlers;
using Monetization.Packs.Downloader;

namespace Monetization.Wizards.Downloader
{
    public interface IPremiumPackSellingWizard :IOfferResultHandler, ICloseHandler, IEnterKeyResultHandler, IBarrierHandler, IGiftHandler
    {
        event Action Completed;
        
        void Start();
        void StartWithBarrier();
        
        PremiumPackSellingState State {get;}
    }
}
