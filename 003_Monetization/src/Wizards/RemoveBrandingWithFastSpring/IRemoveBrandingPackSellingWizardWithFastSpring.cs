/*
 * FastSpring remove-branding flow with the same events and handlers as the plain one; Completed
 * carries the form source and State has a FastSpring-specific type.
 */
using System;
using Monetization.ResultHandlers;
using Monetization.Packs.RemoveBrandingWithFastSpring;

namespace Monetization.Wizards.RemoveBrandingWithFastSpring
{
    public interface IRemoveBrandingPackSellingWizardWithFastSpring : IOfferResultHandler, ICloseHandler, IEnterKeyResultHandler
    {
        event Action<RemoveBrandingPackPurchaseFormSource> Completed;
        event Action Started;
        
        void Start();
        
        RemoveBrandingPackSellingStateWithFastSpring State {get;}
    }
}
