/*
 * Records which pack, payment system and offer type a payment-button click concerned, as an
 * analytics event whose values are set once at construction.
 */
namespace Analytics.Events.FVC
{
    /// <summary>
    /// A payment button was clicked.
    /// </summary>
    public class ClickPaymentButtonEvent : IAnalyticsEvent
    {
        public ClickPaymentButtonEvent(string packName, string paymentSystem, string offerType)
        {
            PackName = packName;
            PaymentSystem = paymentSystem;
            OfferType = offerType;
        }

        public string PackName { get; }
        public string PaymentSystem { get; }
        public string OfferType { get; }
    }
}
