/*
 * States of the premium pack selling flow: the same offer, discount and key-entry states as the
 * remove branding flow, plus Barrier, GiftStateRouter and GiftShow.
 */
namespace Monetization.Packs.Downloader
{
    public enum PremiumPackSellingState
    {
        Initial,
        Barrier,
        GiftStateRouter,
        GiftShow,
        Offer,
        DiscountOffer,
        OpenPayPalUrl,
        OpenFastSpringUrl,
        OpenPayPalUrlFromDiscount,
        OpenFastSpringUrlFromDiscount,
        EnterKey,
        EnterKeyFromDiscount,
        EnterKeyTyping,
        EnterKeyTypingFromDiscount,
        EnterKeyAccept,
        EnterKeyInstalled,
        SuccessDialog,
        Completed
    }
}
