namespace Monetization.Payments.PriceProvidersInterfaces
{
    /// <summary>
    /// The price of each add-on.
    /// </summary>
    public interface IAdditionalItemPriceProvider
    {
        decimal GetAdditionalItemPrice();
    }
}
