namespace Monetization.Services.TextProviders
{
    /// <summary>
    /// The texts of the discount offer screen.
    /// </summary>
    public interface IDiscountOfferTextProvider
    {
        string Text { get; }
    }
}
