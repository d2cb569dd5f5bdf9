namespace Analytics.Events
{
    /// <summary>
    /// The payment server gave no PayPal link for a product, so the default link was used.
    /// </summary>
    public class PayPalLinkRequestFailedEvent : IAnalyticsEvent
    {
        public PayPalLinkRequestFailedEvent(string productId, string reason)
        {
            ProductId = productId;
            Reason = reason;
        }

        public string ProductId { get; }
        public string Reason { get; }
    }
}
