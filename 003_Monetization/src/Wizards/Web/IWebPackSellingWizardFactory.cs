/*
 * Creates web pack selling wizards and takes no input arguments.
 */
namespace Monetization.Wizards.Web
{
    public interface IWebPackSellingWizardFactory
    {
        IWebPackSellingWizard CreateInstance();
    }
}
