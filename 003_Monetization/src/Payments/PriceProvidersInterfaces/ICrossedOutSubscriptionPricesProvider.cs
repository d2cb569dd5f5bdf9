namespace Monetization.Payments.PriceProvidersInterfaces
{
    /// <summary>
    /// The crossed-out prices shown beside the subscription plans.
    /// </summary>
    public interface ICrossedOutSubscriptionPricesProvider
    {
        decimal GetCrossedOutShortPeriodPrice();
        decimal GetCrossedOutLongPeriodPrice();
        decimal GetCrossedOutUnlimitedPeriodPrice();
    }
}
