/*
 * Creates already-have-key wizards and takes no input arguments.
 */
namespace Monetization.Wizards
{
    public interface IAlreadyHaveKeyWizardFactory
    {
        IAlreadyHaveKeyWizard CreateInstance();
    }
}
