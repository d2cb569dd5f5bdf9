namespace Monetization.Payments
{
    /// <summary>
    /// The currency an offer is priced in.
    /// </summary>
    public enum Currency
    {
        USD,
        EUR,
        GBP
    }
}
