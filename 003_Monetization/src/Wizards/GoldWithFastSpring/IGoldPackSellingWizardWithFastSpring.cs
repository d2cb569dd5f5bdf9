/*
 * FastSpring variant of the gold pack flow; it has the same members as the plain one, but its
 * State uses a FastSpring-specific type.
 */
using System;
using Monetization.ResultHandlers;
using Monetization.Packs.GoldWithFastSpring;

namespace Monetization.Wizards.GoldWithFastSpring
{
    public interface IGoldPackSellingWizardWithFastSpring : IOfferResultHandler, ICloseHandler, IEnterKeyResultHandler
    {
        event Action Completed;
        
        void Start();
        
        GoldPackSellingStateWithFastSpring State {get;}
    }
}
