/*
 * States of the remove branding flow; each FromDiscount state is the discount-track twin of its
 * plain namesake and routes back to DiscountOffer or Completed.
 */
namespace Monetization.Packs.RemoveBrandingWithFastSpring
{
    public enum RemoveBrandingPackSellingStateWithFastSpring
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
