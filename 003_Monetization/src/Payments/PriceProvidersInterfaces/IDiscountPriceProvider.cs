namespace Monetization.Payments.PriceProvidersInterfaces
{
    /// <summary>
    /// The price of the discount offer and its discount in percent. Handed in by the program.
    /// </summary>
    public interface IDiscountPriceProvider
    {
        decimal GetDiscountPrice();
        int GetDiscount();
    }
}
