/*
 * FastSpring web pack flow that mirrors the plain one, including ShowEnterKeyInstalled, with a
 * FastSpring-specific State type.
 */
using System;
using Monetization.ResultHandlers;
using Monetization.Packs.WebWithFastSpring;

namespace Monetization.Wizards.WebWithFastSpring
{
    public interface IWebPackSellingWizardWithFastSpring : IOfferResultHandler, ICloseHandler, IEnterKeyResultHandler
    {
        void Start();
        void ShowEnterKeyInstalled();

        event Action Completed;
        WebPackSellingStateWithFastSpring State { get; }
    }
}
