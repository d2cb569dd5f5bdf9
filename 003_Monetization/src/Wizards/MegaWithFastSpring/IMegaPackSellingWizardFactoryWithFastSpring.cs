/*
 * Creates the FastSpring mega pack wizard for the given form source.
 */
namespace Monetization.Wizards.MegaWithFastSpring
{
    public interface IMegaPackSellingWizardFactoryWithFastSpring
    {
        IMegaPackSellingWizardWithFastSpring CreateInstance(MegaPackPurchaseFormSource purchaseFormSource);
    }
}
