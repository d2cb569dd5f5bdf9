namespace Analytics.Events.FVC
{
    /// <summary>
    /// The card checkout was opened for a product.
    /// </summary>
    public class StripeShoppingCartShowEvent : IAnalyticsEvent
    {
        public StripeShoppingCartShowEvent(string product)
        {
            Product = product;
        }

        public string Product { get; }
    }
}
