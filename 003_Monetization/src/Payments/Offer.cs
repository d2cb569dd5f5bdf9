/*
 * A plain immutable offer. The constructor stores each argument in a get-only property, and only
 * the title, the crossed-out price and the add-ons are optional.
 */
namespace Monetization.Payments
{
    /// <summary>
    /// An offer paid once. The crossed-out price is only shown; 0 means none.
    /// </summary>
    public class Offer : IOffer
    {
        public Offer(decimal price, Products product, PackType pack, OfferType type, Currency currency, string title = null, decimal crossedOutPrice = 0, IAdditionalOfferItem[] additionalItems = null)
        {
            // The price is stored as it is given; add-on prices are not added to it.
            TotalPrice = price;
            Product = product;
            Pack = pack;
            Type = type;
            Currency = currency;
            Title = title;
            CrossedOutPrice = crossedOutPrice;
            // Null becomes an empty array, so AdditionalItems is never null. An array that is
            // passed in is kept by reference, so later changes to it show through.
            AdditionalItems = additionalItems ?? new IAdditionalOfferItem[0];
        }

        public Products Product { get; }
        public decimal TotalPrice { get; }
        public Currency Currency { get; }
        public OfferType Type { get; }
        public PackType Pack { get; }
        public string Title { get; }
        public decimal CrossedOutPrice { get; }
        public IAdditionalOfferItem[] AdditionalItems { get; }
    }
}
