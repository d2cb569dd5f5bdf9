/*
 * Sets purchase-form texts at construction; the header and top text match
 * RemoveBrandingPackFormsTextProvider, but the first description row is formatted instead of
 * plain.
 */
using Monetization.Resources;

namespace Monetization.Services.TextProviders.PackForms
{
   public class RemoveBrandingAdvancedSubscriptionFormsTextProvider : PackFormsTextProviderBase
   {
      public RemoveBrandingAdvancedSubscriptionFormsTextProvider()
      {
         PurchaseHeader = Resources.Monetization.FVCInstallDravotoVideoConverterRemoveBrandingPack;
         PurchaseBodyTopText = Resources.Monetization.FVCRemoveBrandingPack;
         PurchaseBodyAdditionalDescriptionText = Resources.Monetization.ChooseSubscriptionPlanTextSecondRow;
         // Assigned after the second row, unlike the other providers; the order has no effect
         // because the two properties are set independently.
         PurchaseBodyDescriptionText = string.Format(Resources.Monetization.FsAdvancedSubscriptionChoosePlanTextFirstRow, 80);
         PayPalButtonText = Resources.Monetization.PayPalButtonText;
         PayWithCardButtonText = Resources.Monetization.PayWithCardButtonText;
      }
   }
}
