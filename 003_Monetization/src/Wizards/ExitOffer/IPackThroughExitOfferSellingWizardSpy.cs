/*
 * Exposes the exit-offer UI service spy held by the wizard.
 */
using Monetization.Services.KingLevel;

namespace Monetization.Wizards.ExitOffer
{
    public interface IPackThroughExitOfferSellingWizardSpy
    {
        IExitOfferSaleUiServiceSpy PackSaleUiService { get; }
    }
}
