/*
 * Exposes the pack sale UI service spy held by a wizard.
 */
using Monetization.Services;

namespace Monetization.Wizards
{
    public interface IPackSellingWizardSpy
    {
        IPackSaleUiServiceSpy PackSaleUiService { get; }
    }
}
