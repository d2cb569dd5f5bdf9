/*
 * Carries the name of the shown pack and whether the offer came from a barrier; both are set once
 * at construction.
 */
namespace Analytics.Events.FVC
{
    /// <summary>
    /// A pack's offer was shown.
    /// </summary>
    public class ShowPackOfferEvent : IAnalyticsEvent
    {
        public ShowPackOfferEvent(string packName, bool isFromBarrier)
        {
            PackName = packName;
            IsFromBarrier = isFromBarrier;
        }

        public string PackName { get; }
        public bool IsFromBarrier { get; }
    }
}
