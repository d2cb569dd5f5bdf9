/*
 * Declares the strings a pack's purchase screens read, on top of the payment button texts it
 * inherits. There are separate descriptions for month subscription, week subscription and
 * unlimited offers, and separate additional descriptions for subscription and unlimited offers.
 */
namespace Monetization.Services.TextProviders.PackForms
{
    /// <summary>
    /// The texts of a pack's purchase screens.
    /// </summary>
    public interface IPackFormsTextProvider : IPaymentsButtonTextProvider
    {
        string PurchaseHeader { get; }
        string PurchaseBodyTopText { get; }
        string PurchaseBodyDescriptionText { get; }
        string PurchaseBodyAdditionalDescriptionText { get; }
        string AdditionalDescriptionTextForSubscriptionOffer { get; }
        string AdditionalDescriptionTextForUnlimitedOffer { get; }
        string DescriptionTextForMonthSubscriptionOffer { get; }
        string DescriptionTextForWeekSubscriptionOffer { get; }
        string DescriptionTextForUnlimitedOffer { get; }
    }
}
