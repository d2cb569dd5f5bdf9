/*
 * Creates a premium pack wizard for the place its purchase form was opened from.
 */
namespace Monetization.Wizards.Downloader
{
    public interface IPremiumPackSellingWizardFactory
    {
        IPremiumPackSellingWizard CreateInstance(FvdPremiumPackPurchaseFormSource purchaseFormSource);
    }
}
