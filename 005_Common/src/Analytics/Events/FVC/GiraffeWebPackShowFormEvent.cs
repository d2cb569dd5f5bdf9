using System;

namespace Analytics.Events.FVC
{
    /// <summary>
    /// The web pack's discount offer was shown.
    /// </summary>
    public class GiraffeWebPackShowFormEvent : IAnalyticsEvent
    {
        public GiraffeWebPackShowFormEvent(Guid wizardSessionId)
        {
            WizardSessionId = wizardSessionId;
        }

        public Guid WizardSessionId { get; }
    }
}
