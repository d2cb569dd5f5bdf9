/*
 * Creates either a full super-speed wizard or a one-click-to-checkout wizard.
 */
namespace Monetization.Wizards.SuperSpeed
{
    public interface ISuperSpeedPackSellingWizardFactory
    {
        ISuperSpeedPackSellingWizard CreateInstance();
        IOneClickToCheckoutSellingWizard CreateOneClickToCheckoutInstance();
    }
}
