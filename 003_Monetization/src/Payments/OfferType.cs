namespace Monetization.Payments
{
    /// <summary>
    /// The kind of plan an offer is.
    /// </summary>
    public enum OfferType
    {
        LifetimeOffer,
        LongTrialSubscription,
        Month,
        Permanent,
        Promo,
        SecondLongTrialSubscription,
        SecondStep,
        Standard,
        Trial,
        Unlimited,
        Week
    }
}
