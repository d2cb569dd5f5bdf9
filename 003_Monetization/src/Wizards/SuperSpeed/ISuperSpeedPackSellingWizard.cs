/*
 * Super-speed pack sale flow: Start it, feed it offer, close and key results, and read its State.
 */
using System;
using Monetization.ResultHandlers;
using Monetization.Packs.SuperSpeed;

namespace Monetization.Wizards.SuperSpeed
{
    public interface ISuperSpeedPackSellingWizard : IOfferResultHandler, ICloseHandler, IEnterKeyResultHandler
    {
        event Action Completed;
        
        void Start();
        
        SuperSpeedPackSellingState State {get;}
    }
}
