/*
 * FastSpring mega pack flow with the same members as the plain mega wizard.
 */
using System;
using Monetization.ResultHandlers;

namespace Monetization.Wizards.MegaWithFastSpring
{
    public interface IMegaPackSellingWizardWithFastSpring : IOfferResultHandler, ICloseHandler, IEnterKeyResultHandler
    {
        event Action Completed;
        void Start();
    }
}
