namespace Analytics
{
    /// <summary>
    /// The common type of the events handed to <see cref="IAnalytics"/>.
    /// </summary>
    public interface IAnalyticsEvent
    {
    }
}
