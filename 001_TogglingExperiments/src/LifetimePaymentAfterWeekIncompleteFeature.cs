namespace Toggling
{
    /// <summary>
    /// Lifetime payment after a one-week trial on the card checkout screen.
    /// </summary>
    public class LifetimePaymentAfterWeekIncompleteFeature
    {
    }
}
