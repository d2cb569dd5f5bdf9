/*
 * Creates the FastSpring remove-branding wizard for the place its purchase form was opened from.
 */
namespace Monetization.Wizards.RemoveBrandingWithFastSpring
{
    public interface IRemoveBrandingPackSellingWizardFactoryWithFastSpring
    {
        IRemoveBrandingPackSellingWizardWithFastSpring CreateInstance(RemoveBrandingPackPurchaseFormSource purchaseFormSource);
    }
}
