/*
 * Steps of the SuperSpeed selling flow. Values run from 0 in declaration order, so Initial is the
 * default, and inserting a member renumbers every later one.
 */
namespace Monetization.Packs.SuperSpeedWithFastSpring
{
    public enum SuperSpeedPackSellingStateWithFastSpring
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
