/*
 * Creates a remove-branding wizard for the given purchase form source.
 */
namespace Monetization.Wizards.RemoveBranding
{
    public interface IRemoveBrandingPackSellingWizardFactory
    {
        IRemoveBrandingPackSellingWizard CreateInstance(RemoveBrandingPackPurchaseFormSource purchaseFormSource);
    }
}
