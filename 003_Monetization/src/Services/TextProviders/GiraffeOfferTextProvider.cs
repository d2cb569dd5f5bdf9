namespace Monetization.Services.TextProviders
{
    /// <summary>
    /// The text of the discount offer: a resource text whose format items are the discount in
    /// percent {0}, the total price {1} and the currency sign {2}.
    /// </summary>
    public class GiraffeOfferTextProvider : IDiscountOfferTextProvider
    {
        public GiraffeOfferTextProvider(string text, int discount, decimal totalPrice, string currencySign)
        {
            Text = string.Format(text, discount, totalPrice, currencySign);
        }

        public string Text { get; }
    }
}
