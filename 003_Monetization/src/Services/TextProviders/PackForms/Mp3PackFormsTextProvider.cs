/*
 * Fills this pack's purchase-form texts once in the constructor, formatting the first description
 * row and keeping the base-default per-offer texts.
 */
using Monetization.Resources;

namespace Monetization.Services.TextProviders.PackForms
{
   public class Mp3PackFormsTextProvider : PackFormsTextProviderBase
   {
      public Mp3PackFormsTextProvider()
      {
         PurchaseHeader = Resources.Monetization.FVCInstallDravotoVideoConverterMp3Pack;
         PurchaseBodyTopText = Resources.Monetization.FVCMp3Pack;
         // Formatted with 80 as argument {0}, the same call that several other pack-form providers
         // make for this row.
         PurchaseBodyDescriptionText = string.Format(Resources.Monetization.FsAdvancedSubscriptionChoosePlanTextFirstRow, 80);
         PurchaseBodyAdditionalDescriptionText = Resources.Monetization.ChooseSubscriptionPlanTextSecondRow;
         PayPalButtonText = Resources.Monetization.PayPalButtonText;
         PayWithCardButtonText = Resources.Monetization.PayWithCardButtonText;
      }
   }
}
