/*
 * Tracks whether the offer was shown; OfferDisplayed records that it was displayed.
 */
namespace Monetization.Wizards.RemoveBranding
{
    public interface IRbShowLogicStateProvider
    {
        bool OfferWasShown { get; }
        void OfferDisplayed();
    }
}
