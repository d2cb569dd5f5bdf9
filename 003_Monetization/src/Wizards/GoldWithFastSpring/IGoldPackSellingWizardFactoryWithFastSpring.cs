/*
 * Creates the FastSpring variant of the gold pack wizard for a given form source.
 */
namespace Monetization.Wizards.GoldWithFastSpring
{
    public interface IGoldPackSellingWizardFactoryWithFastSpring
    {
        IGoldPackSellingWizardWithFastSpring CreateInstance(GoldPackPurchaseFormSource purchaseFormSource);
    }
}
