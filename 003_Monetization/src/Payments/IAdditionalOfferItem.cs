namespace Monetization.Payments
{
    /// <summary>
    /// An add-on sold together with an offer.
    /// </summary>
    public interface IAdditionalOfferItem
    {
        Products Product { get; }
        OfferType Type { get; }
        decimal Price { get; }
    }
}
