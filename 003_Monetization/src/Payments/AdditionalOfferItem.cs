/*
 * An add-on sold with an offer. The constructor sets its product, plan kind and price once, and
 * they cannot change afterwards.
 */
namespace Monetization.Payments
{
    public class AdditionalOfferItem : IAdditionalOfferItem
    {
        public AdditionalOfferItem(Products product, OfferType type, decimal price)
        {
            Product = product;
            Type = type;
            Price = price;
        }

        public Products Product { get; }
        public OfferType Type { get; }
        public decimal Price { get; }
    }
}
