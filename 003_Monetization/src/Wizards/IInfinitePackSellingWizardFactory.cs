/*
 * Creates infinite pack selling wizards and takes no input arguments.
 */
namespace Monetization.Wizards
{
    public interface IInfinitePackSellingWizardFactory
    {
        IInfinitePackSellingWizard CreateInstance();
    }
}
