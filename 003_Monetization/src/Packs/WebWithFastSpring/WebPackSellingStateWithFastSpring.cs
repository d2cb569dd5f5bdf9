/*
 * Steps of the Web selling flow, with the same members in the same order as the SuperSpeed states.
 * Values run from 0, so Initial is the default.
 */
namespace Monetization.Packs.WebWithFastSpring
{
    public enum WebPackSellingStateWithFastSpring
    {
        Initial,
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
