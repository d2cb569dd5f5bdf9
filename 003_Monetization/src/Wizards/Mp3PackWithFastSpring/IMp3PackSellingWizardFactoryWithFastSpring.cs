/*
 * Creates FastSpring mp3 pack selling wizards and takes no arguments.
 */
namespace Monetization.Wizards.Mp3PackWithFastSpring
{
    public interface IMp3PackSellingWizardFactoryWithFastSpring
    {
        IMp3PackSellingWizardWithFastSpring CreateInstance();
    }
}
