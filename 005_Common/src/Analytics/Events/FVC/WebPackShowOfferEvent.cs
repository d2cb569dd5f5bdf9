using System;

namespace Analytics.Events.FVC
{
    /// <summary>
    /// The web pack's offer was shown.
    /// </summary>
    public class WebPackShowOfferEvent : IAnalyticsEvent
    {
        public WebPackShowOfferEvent(Guid wizardSessionId)
        {
            WizardSessionId = wizardSessionId;
        }

        public Guid WizardSessionId { get; }
    }
}
