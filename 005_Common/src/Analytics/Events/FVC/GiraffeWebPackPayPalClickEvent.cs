using System;

namespace Analytics.Events.FVC
{
    /// <summary>
    /// The PayPal button of the web pack's discount offer was clicked.
    /// </summary>
    public class GiraffeWebPackPayPalClickEvent : IAnalyticsEvent
    {
        public GiraffeWebPackPayPalClickEvent(Guid wizardSessionId, string offerType)
        {
            WizardSessionId = wizardSessionId;
            OfferType = offerType;
        }

        public Guid WizardSessionId { get; }
        public string OfferType { get; }
    }
}
