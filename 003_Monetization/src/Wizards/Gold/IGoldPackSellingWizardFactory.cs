/*
 * Creates a gold pack wizard for the given purchase form source.
 */
namespace Monetization.Wizards.Gold
{
    public interface IGoldPackSellingWizardFactory
    {
        IGoldPackSellingWizard CreateInstance(GoldPackPurchaseFormSource purchaseFormSource);
    }
}
