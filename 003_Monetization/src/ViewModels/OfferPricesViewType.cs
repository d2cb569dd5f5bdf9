/*
 * Chooses between a two-price and a three-price offer layout.
 */
namespace Monetization.ViewModels
{
    public enum OfferPricesViewType
    {
        TwoPrices, ThreePrices
    }
}
