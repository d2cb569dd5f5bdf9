/*
 * Mp3 pack sale flow: Start it, feed it offer, close and key results, and read its State.
 */
using System;
using Monetization.ResultHandlers;
using Monetization.Packs.Mp3Pack;

namespace Monetization.Wizards.Mp3Pack
{
    public interface IMp3PackSellingWizard : IOfferResultHandler, ICloseHandler, IEnterKeyResultHandler
    {
        event Action Completed;
        
        void Start();
        
        Mp3PackSellingState State {get;}
    }
}
