/*
 * Triggers for the super sale machine's Fire; compared with the remove branding set, it lacks
 * OfferShow, OfferPayPalButtonClicked and SuccessDialogOkClicked.
 */
namespace Monetization.Packs.SuperSaleWithFastSpring
{
    public enum FvcSuperSalePackStateMachineTriggerWithFastSpring
    {
        OfferFastSpringButtonClicked,
        OfferAlreadyHaveKeyClicked,
        UrlOpened,
        EnterKeyTyping,
        EnterKeyAccept,
        EnterKeyGetKey,
        EnterKeyInstalledShow,
        SuccessDialogShow,
        CloseClicked,
        CompletedEventFired
    }
}
