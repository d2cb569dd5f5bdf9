/*
 * FastSpring Fvc super-sale flow with the same members as the plain one and a FastSpring-specific
 * State type.
 */
using System;
using Monetization.ResultHandlers;
using Monetization.Packs.SuperSaleWithFastSpring;

namespace Monetization.Wizards.SuperSaleWithFastSpring
{
    public interface IFvcSuperSalePackSellingWizardWithFastSpring : IOfferResultHandler, ICloseHandler, IEnterKeyResultHandler
    {
        event Action Completed;
        
        void Start();

        FvcSuperSalePackSellingStateWithFastSpring State { get;}
    }
}
