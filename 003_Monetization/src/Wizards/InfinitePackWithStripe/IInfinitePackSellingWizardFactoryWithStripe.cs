/*
 * Creates Stripe variants of the infinite pack wizard and takes no arguments.
 */
namespace Monetization.Wizards.InfinitePackWithStripe
{
    public interface IInfinitePackSellingWizardFactoryWithStripe
    {
        IInfinitePackSellingWizardWithStripe CreateInstance();
    }
}
