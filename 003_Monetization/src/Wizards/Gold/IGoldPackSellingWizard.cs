/*
 * Gold pack sale flow: Start it, feed it offer, close and key results, and read its State.
 */
using System;
using Monetization.ResultHandlers;
using Monetization.Packs.Gold;

namespace Monetization.Wizards.Gold
{
    public interface IGoldPackSellingWizard : IOfferResultHandler, ICloseHandler, IEnterKeyResultHandler
    {
        event Action Completed;
        
        void Start();
        
        GoldPackSellingState State {get;}
    }
}
