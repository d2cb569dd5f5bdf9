/*
 * Creates FastSpring web pack selling wizards and takes no arguments.
 */
namespace Monetization.Wizards.WebWithFastSpring
{
    public interface IWebPackSellingWizardFactoryWithFastSpring
    {
        IWebPackSellingWizardWithFastSpring CreateInstance();
    }
}
