namespace Monetization.Payments.PriceProvidersInterfaces
{
    /// <summary>
    /// The price of a single lifetime offer. Handed in by the program.
    /// </summary>
    public interface IUnlimitedPriceProvider
    {
        decimal GetUnlimitedPrice();
    }
}
