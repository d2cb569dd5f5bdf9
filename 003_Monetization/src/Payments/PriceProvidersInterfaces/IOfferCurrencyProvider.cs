namespace Monetization.Payments.PriceProvidersInterfaces
{
    /// <summary>
    /// Gives the currency of the offers. Handed in by the program.
    /// </summary>
    public interface IOfferCurrencyProvider
    {
        Currency GetCurrency();
    }
}
