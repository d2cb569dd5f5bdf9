/*
 * Holds eleven strings exposed through both interfaces. The six general texts have no initializer,
 * so they stay null unless a subclass constructor sets them; the five per-offer texts start from
 * resource initializers, which run before the subclass constructor body, so a subclass may
 * overwrite them.
 */
namespace Monetization.Services.TextProviders.PackForms
{
   public abstract class PackFormsTextProviderBase : IPackFormsTextProvider, IPaymentsButtonTextProvider
   {
      /// <summary>
      /// Setters are protected, so after construction the texts change only from subclass code.
      /// </summary>
      public string PayPalButtonText { get; protected set; }
      public string PayWithCardButtonText { get; protected set; }
      public string PurchaseHeader { get; protected set; }
      public string PurchaseBodyTopText { get; protected set; }
      public string PurchaseBodyDescriptionText { get; protected set; }
      public string PurchaseBodyAdditionalDescriptionText { get; protected set; }

      public string AdditionalDescriptionTextForSubscriptionOffer { get; protected set; } = Resources.Monetization.AdditionalDescriptionTextForSubscriptionOffer;
      public string AdditionalDescriptionTextForUnlimitedOffer { get; protected set; } = Resources.Monetization.AdditionalDescriptionTextForUnlimitedOffer;
      public string DescriptionTextForMonthSubscriptionOffer { get; protected set; } = Resources.Monetization.DescriptionTextForMonthSubscriptionOffer;
      public string DescriptionTextForWeekSubscriptionOffer { get; protected set; } = Resources.Monetization.DescriptionTextForWeekSubscriptionOffer;
      public string DescriptionTextForUnlimitedOffer { get; protected set; } = Resources.Monetization.DescriptionTextForUnlimitedOffer;
   }
}
