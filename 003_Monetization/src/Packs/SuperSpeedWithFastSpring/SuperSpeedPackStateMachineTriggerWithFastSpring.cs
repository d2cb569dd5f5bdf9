/*
 * Inputs that drive the SuperSpeed flow through Fire. Values run from 0 in declaration order, so
 * OfferShow is the default, and reordering renumbers the rest.
 */
namespace Monetization.Packs.SuperSpeedWithFastSpring
{
    public enum SuperSpeedPackStateMachineTriggerWithFastSpring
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
