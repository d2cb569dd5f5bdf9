namespace Analytics
{
    /// <summary>
    /// Receives the analytics events of the program. Handed in by the program.
    /// </summary>
    public interface IAnalytics
    {
        void HandleEvent(IAnalyticsEvent analyticsEvent);
    }
}
