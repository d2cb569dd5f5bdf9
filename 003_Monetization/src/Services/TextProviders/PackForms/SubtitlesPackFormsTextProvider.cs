/*
 * Builds this pack's purchase-form texts once in the constructor, with the first description row
 * formatted and the per-offer texts left at base defaults.
 */
using Monetization.Resources;

namespace Monetization.Services.TextProviders.PackForms
{
   public class SubtitlesPackFormsTextProvider : PackFormsTextProviderBase
   {
      public SubtitlesPackFormsTextProvider()
      {
         // The header and top text use this pack's own resources; the two description rows are
         // shared with the other formatted providers.
         PurchaseHeader = Resources.Monetization.FVCInstallDravotoVideoConverterSubtitlesPack;
         PurchaseBodyTopText = Resources.Monetization.FVCSubtitlesPack;
         PurchaseBodyDescriptionText = string.Format(Resources.Monetization.FsAdvancedSubscriptionChoosePlanTextFirstRow, 80);
         PurchaseBodyAdditionalDescriptionText = Resources.Monetization.ChooseSubscriptionPlanTextSecondRow;
         PayPalButtonText = Resources.Monetization.PayPalButtonText;
         PayWithCardButtonText = Resources.Monetization.PayWithCardButtonText;
      }
   }
}
