namespace Monetization.Payments
{
    public interface IOffer
    {
        Products Product { get; }

        /// <summary>
        /// What the buyer pays now: for a subscription, its first payment.
        /// </summary>
        decimal TotalPrice { get; }

        Currency Currency { get; }
        OfferType Type { get; }
        PackType Pack { get; }
    }
}
