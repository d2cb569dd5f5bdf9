/*
 * FastSpring mp3 pack flow; it matches the plain one, but its State is the FastSpring-specific
 * state type.
 */
using System;
using Monetization.ResultHandlers;
using Monetization.Packs.Mp3PackWithFastSpring;

namespace Monetization.Wizards.Mp3PackWithFastSpring
{
    public interface IMp3PackSellingWizardWithFastSpring : IOfferResultHandler, ICloseHandler, IEnterKeyResultHandler
    {
        event Action Completed;
        
        void Start();
        
        Mp3PackSellingStateWithFastSpring State {get;}
    }
}
