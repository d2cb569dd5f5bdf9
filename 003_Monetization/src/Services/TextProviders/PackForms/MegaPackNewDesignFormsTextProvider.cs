/*
 * Sets the six purchase-form texts and then overwrites all five per-offer texts from the base
 * class with the two body description rows, so every offer description equals one of those rows.
 */
namespace Monetization.Services.TextProviders.PackForms
{
   public class MegaPackNewDesignFormsTextProvider : PackFormsTextProviderBase
   {
      public MegaPackNewDesignFormsTextProvider()
      {
         PurchaseHeader = Resources.Monetization.FVCMegaPackPurchaseHeader;
         PurchaseBodyTopText = Resources.Monetization.FVCMegaPackNewDesignPurchaseBodyTop;
         PurchaseBodyDescriptionText = Resources.Monetization.ChooseSubscriptionPlanTextFirstRow;
         PurchaseBodyAdditionalDescriptionText = Resources.Monetization.ChooseSubscriptionPlanTextSecondRow;
         PayPalButtonText = Resources.Monetization.PayPalButtonText;
         PayWithCardButtonText = Resources.Monetization.PayWithCardButtonText;
         // These copies must follow the assignments above; if moved earlier they would copy null,
         // since the body texts have no initializer in the base class.
         DescriptionTextForUnlimitedOffer = PurchaseBodyDescriptionText;
         DescriptionTextForMonthSubscriptionOffer = PurchaseBodyDescriptionText;
         DescriptionTextForWeekSubscriptionOffer = PurchaseBodyDescriptionText;
         AdditionalDescriptionTextForUnlimitedOffer = PurchaseBodyAdditionalDescriptionText;
         AdditionalDescriptionTextForSubscriptionOffer = PurchaseBodyAdditionalDescriptionText;
      }
   }
}
