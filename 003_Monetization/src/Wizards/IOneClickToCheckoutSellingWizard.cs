/*
 * Short sale flow whose sole result handler is the already-have-key one; Start begins it and
 * Completed signals its end.
 */
using System;
using Monetization.ResultHandlers;

namespace Monetization.Wizards
{
    public interface IOneClickToCheckoutSellingWizard : IAlreadyHaveKeyResultHandler
    {
        void Start();

        event Action Completed;
    }
}
