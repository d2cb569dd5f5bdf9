/*
 * Triggers passed to the remove branding machine's Fire; the same button trigger leads to
 * different states depending on whether Offer or DiscountOffer is current.
 */
namespace Monetization.Packs.RemoveBrandingWithFastSpring
{
    public enum RemoveBrandingPackStateMachineTriggerWithFastSpring
    {
        OfferShow,
        OfferPayPalButtonClicked,
        OfferFastSpringButtonClicked,
        OfferAlreadyHaveKeyClicked,
        UrlOpened,
        EnterKeyTyping,
        EnterKeyAccept,
        EnterKeyGetKey,
        EnterKeyInstalledShow,
        SuccessDialogShow,
        SuccessDialogOkClicked,
        CloseClicked,
        CompletedEventFired
    }
}
