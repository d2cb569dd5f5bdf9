/*
 * Creates either the full Fvd super-sale wizard or a one-click-to-checkout wizard.
 */
namespace Monetization.Wizards.SuperSale
{
    public interface IFvdSuperSalePackSellingWizardFactory
    {
        IFvdSuperSalePackSellingWizard CreateInstance();
        IOneClickToCheckoutSellingWizard CreateOneClickToCheckoutInstance();
    }
}
