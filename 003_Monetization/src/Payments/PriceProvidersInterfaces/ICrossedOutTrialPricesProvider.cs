namespace Monetization.Payments.PriceProvidersInterfaces
{
    /// <summary>
    /// The crossed-out price shown beside the trial plan.
    /// </summary>
    public interface ICrossedOutTrialPricesProvider
    {
        decimal GetCrossedOutTrialPeriodPrice();
    }
}
