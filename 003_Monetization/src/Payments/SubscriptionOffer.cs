namespace Monetization.Payments
{
    /// <summary>
    /// A subscription: the buyer pays the initial price now and the regular price for every later
    /// period. 0 means the price was not given.
    /// </summary>
    public class SubscriptionOffer : Offer
    {
        public SubscriptionOffer(decimal initialPrice, Products product, PackType pack, OfferType type, Currency currency, string title = null, decimal crossedOutPrice = 0, decimal regularPrice = 0)
            : base(initialPrice, product, pack, type, currency, title, crossedOutPrice)
        {
            RegularPrice = regularPrice;
        }

        public decimal RegularPrice { get; }
    }
}
