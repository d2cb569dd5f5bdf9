/*
 * FastSpring super-speed factory; its one-click method returns the same interface as the plain
 * factory's.
 */
namespace Monetization.Wizards.SuperSpeedWithFastSpring
{
    public interface ISuperSpeedPackSellingWizardFactoryWithFastSpring
    {
        ISuperSpeedPackSellingWizardWithFastSpring CreateInstance();
        IOneClickToCheckoutSellingWizard CreateOneClickToCheckoutInstance();
    }
}
