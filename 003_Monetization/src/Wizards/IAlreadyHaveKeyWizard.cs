/*
 * Key-entry flow for users who already own a key; Start begins it.
 */
using Monetization.ResultHandlers;

namespace Monetization.Wizards
{
    public interface IAlreadyHaveKeyWizard : IAlreadyHaveKeyResultHandler
    {
        void Start();
    }
}
