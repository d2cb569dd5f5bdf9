/*
 * States of the card-only super sale flow, without Offer, DiscountOffer or PayPal states.
 */
namespace Monetization.Packs.SuperSaleWithFastSpring
{
    public enum FvcSuperSalePackSellingStateWithFastSpring
    {
        Initial,
        OpenFastSpringUrl,
        EnterKey,
        EnterKeyTyping,
        EnterKeyAccept,
        EnterKeyInstalled,
        SuccessDialog,
        Completed
    }
}
