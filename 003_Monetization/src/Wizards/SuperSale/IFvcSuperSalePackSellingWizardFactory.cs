/*
 * Creates Fvc super-sale wizards and takes no input arguments.
 */
namespace Monetization.Wizards.SuperSale
{
    public interface IFvcSuperSalePackSellingWizardFactory
    {
        IFvcSuperSalePackSellingWizard CreateInstance();
    }
}
