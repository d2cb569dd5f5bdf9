/*
 * Exposes the super-sale pack UI service spy held by a wizard.
 */
using Monetization.Services.SuperSale;

namespace Monetization.Wizards
{
    public interface ISuperSalePackSellingWizardSpy
    {
        ISuperSalePackUiServiceSpy PackSaleUiService { get; }
    }
}
