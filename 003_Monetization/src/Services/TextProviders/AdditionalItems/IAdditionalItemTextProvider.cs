namespace Monetization.Services.TextProviders.AdditionalItems
{
    /// <summary>
    /// The texts of an add-on in the shopping cart.
    /// </summary>
    public interface IAdditionalItemTextProvider
    {
        string Title { get; }
        string Description { get; }
    }
}
