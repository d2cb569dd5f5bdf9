/*
 * FastSpring super-speed flow with the same members as the plain one and a FastSpring-specific
 * State type.
 */
using System;
using Monetization.ResultHandlers;
using Monetization.Packs.SuperSpeedWithFastSpring;

namespace Monetization.Wizards.SuperSpeedWithFastSpring
{
    public interface ISuperSpeedPackSellingWizardWithFastSpring : IOfferResultHandler, ICloseHandler, IEnterKeyResultHandler
    {
        event Action Completed;
        
        void Start();
        
        SuperSpeedPackSellingStateWithFastSpring State {get;}
    }
}
