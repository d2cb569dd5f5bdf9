namespace Monetization.Services
{
    /// <summary>
    /// Builds the extra parameters of a payment. Handed in by the program.
    /// </summary>
    public interface IPaymentParametersBuilder
    {
    }
}
