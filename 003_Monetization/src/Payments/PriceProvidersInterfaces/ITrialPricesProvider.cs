namespace Monetization.Payments.PriceProvidersInterfaces
{
    /// <summary>
    /// The prices of the trial plan.
    /// </summary>
    public interface ITrialPricesProvider
    {
        decimal GetInitialTrialPeriodPrice();
        decimal GetTrialPeriodPrice();
    }
}
