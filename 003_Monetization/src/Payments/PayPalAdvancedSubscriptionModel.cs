namespace Monetization.Payments
{
    /// <summary>
    /// The terms of a PayPal subscription: the first payment for the first period, then the
    /// regular payment for every later one. The time unit is "W" for weeks or "M" for months.
    /// </summary>
    public class PayPalAdvancedSubscriptionModel
    {
        public decimal FirstPaymentPrice { get; set; }
        public int FirstPeriodLength { get; set; }
        public string FirstPeriodTimeUnit { get; set; }
        public decimal AfterPaymentPrice { get; set; }
    }
}
