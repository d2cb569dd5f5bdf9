/*
 * Triggers for IPremiumPackStateMachine.Fire, each fired with optional parameters: the remove
 * branding triggers plus BarrierShow, GiftShow, GiftSkip and GiftWasShown.
 */
namespace Monetization.Packs.Downloader
{
    public enum PremiumPackStateMachineTrigger
    {
        BarrierShow,
        GiftShow,
        GiftSkip,
        GiftWasShown,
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
