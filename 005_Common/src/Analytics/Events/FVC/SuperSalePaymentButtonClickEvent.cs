namespace Analytics.Events.FVC
{
    /// <summary>
    /// A payment button of the super sale was clicked.
    /// </summary>
    public class SuperSalePaymentButtonClickEvent : IAnalyticsEvent
    {
        public SuperSalePaymentButtonClickEvent(string paymentMethod)
        {
            PaymentMethod = paymentMethod;
        }

        public string PaymentMethod { get; }
    }
}
