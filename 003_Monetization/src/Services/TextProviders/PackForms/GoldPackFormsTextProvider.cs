/*
 * Builds the purchase-form texts once at construction, formatting the first description row and
 * leaving the per-offer texts at the base defaults.
 */
using Monetization.Resources;

namespace Monetization.Services.TextProviders.PackForms
{
   public class GoldPackFormsTextProvider : PackFormsTextProviderBase
   {
      public GoldPackFormsTextProvider()
      {
         PurchaseHeader = Resources.Monetization.FVCInstallDravotoVideoConverterGoldPack;
         PurchaseBodyTopText = Resources.Monetization.FVCUpgradeToKingLevel;
         // string.Format fills placeholder {0} with 80; a resource that referenced a higher index
         // would throw FormatException here, during construction.
         PurchaseBodyDescriptionText = string.Format(Resources.Monetization.FsAdvancedSubscriptionChoosePlanTextFirstRow, 80);
         PurchaseBodyAdditionalDescriptionText = Resources.Monetization.ChooseSubscriptionPlanTextSecondRow;
         PayPalButtonText = Resources.Monetization.PayPalButtonText;
         PayWithCardButtonText = Resources.Monetization.PayWithCardButtonText;
      }
   }
}
