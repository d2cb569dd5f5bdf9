/*
 * Creates FastSpring Fvc super-sale wizards and takes no arguments.
 */
namespace Monetization.Wizards.SuperSaleWithFastSpring
{
    public interface IFvcSuperSalePackSellingWizardFactoryWithFastSpring
    {
        IFvcSuperSalePackSellingWizardWithFastSpring CreateInstance();
    }
}
