/*
 * Exposes the already-have-key UI service spy held by a wizard.
 */
using Monetization.Services;

namespace Monetization.Wizards
{
    public interface IAlreadyHaveKeyWizardSpy
    {
        IAlreadyHaveKeyUiServiceSpy AlreadyHaveKeyUiService { get; }
    }
}
