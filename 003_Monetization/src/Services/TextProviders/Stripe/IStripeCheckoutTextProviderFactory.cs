using Monetization.Payments;


namespace Monetization.Services.TextProviders.Stripe
{
    /// <summary>
    /// Keyed on IOffer rather than pack type, so two offers of one pack can get different texts.
    /// </summary>
    public interface IStripeCheckoutTextProviderFactory
    {
        /// <summary> Return TextProvider for a particular product </summary>
        IStripeCheckoutTextProvider GetTextProvider(IOffer offer);
    }
}
