/*
 * Inputs fired into the Web flow, with the same members in the same order as the SuperSpeed
 * triggers, so their numeric values match too.
 */
namespace Monetization.Packs.WebWithFastSpring
{
    public enum WebPackStateMachineTriggerWithFastSpring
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
