namespace Analytics.Events.FVC
{
    /// <summary>
    /// The key entry window was shown.
    /// </summary>
    public class ShowInsertKeyWindowEvent : IAnalyticsEvent
    {
    }
}
