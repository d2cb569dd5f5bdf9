/*
 * Creates mp3 pack selling wizards and takes no input arguments.
 */
namespace Monetization.Wizards.Mp3Pack
{
    public interface IMp3PackSellingWizardFactory
    {
        IMp3PackSellingWizard CreateInstance();
    }
}
