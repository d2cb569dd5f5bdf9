/*
 * Creates an exit-offer selling wizard and takes no input arguments.
 */
namespace Monetization.Wizards.ExitOffer
{
    public interface IPackThroughExitOfferSellingWizardFactory
    {
        IPackThroughExitOfferSellingWizard CreateInstance();
    }
}
