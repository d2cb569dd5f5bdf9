/*
 * Contract for starting a rate lookup whose outcome arrives through events: a rate group string on
 * success, or a failure event that carries no arguments.
 */
namespace Toggling.Experiments.PricesByPayabilityRateExperiment
{
    public interface IPayabilityRateProvider
    {
        event PayabilityRateEventHandler RateDetermined;

        event PayabilityRateFailEventHandler RateDeterminationFailed;

        void DetermineRateAsync();
    }

    public delegate void PayabilityRateEventHandler(string rateGroup);

    public delegate void PayabilityRateFailEventHandler();
}
