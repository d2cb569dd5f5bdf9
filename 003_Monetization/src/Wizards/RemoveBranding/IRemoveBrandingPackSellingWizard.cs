/*
 * Remove-branding sale flow: it raises Started and a Completed event that carries the form source,
 * and it exposes its State.
 */
using System;
using Monetization.ResultHandlers;
using Monetization.Packs.RemoveBranding;

namespace Monetization.Wizards.RemoveBranding
{
    public interface IRemoveBrandingPackSellingWizard : IOfferResultHandler, ICloseHandler, IEnterKeyResultHandler
    {
        event Action<RemoveBrandingPackPurchaseFormSource> Completed;
        event Action Started;
        
        void Start();
        
        RemoveBrandingPackSellingState State {get;}
    }
}
