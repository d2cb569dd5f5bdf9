namespace Monetization.Payments.PriceProvidersInterfaces
{
    /// <summary>
    /// Gives the prices of the subscription plans. Handed in by the program; the offer factories
    /// also cast it to the other price provider interfaces they need.
    /// </summary>
    public interface ISubscriptionPricesProvider
    {
        decimal GetInitialShortPeriodPrice();
        decimal GetShortPeriodPrice();
        decimal GetInitialLongPeriodPrice();
        decimal GetLongPeriodPrice();
        decimal GetUnlimitedPeriodPrice();
        int GetShortPeriodLength();
        int GetLongPeriodLength();
        string GetShortPeriodUnit();
        string GetLongPeriodUnit();
    }
}
