using System;

namespace Analytics.Events.FVC
{
    /// <summary>
    /// The PayPal button of the web pack's offer was clicked.
    /// </summary>
    public class WebPackPayPalClickEvent : IAnalyticsEvent
    {
        public WebPackPayPalClickEvent(Guid wizardSessionId, string offerType)
        {
            WizardSessionId = wizardSessionId;
            OfferType = offerType;
        }

        public Guid WizardSessionId { get; }
        public string OfferType { get; }
    }
}
