/*
 * Sets the six purchase-form texts from resources when constructed, formatting the first
 * description row; the per-offer texts stay at base defaults.
 */
using Monetization.Resources;

namespace Monetization.Services.TextProviders.PackForms
{
   public class WebPackFormsTextProvider : PackFormsTextProviderBase
   {
      public WebPackFormsTextProvider()
      {
         PurchaseHeader = Resources.Monetization.FVCInstallDravotoVideoConverterWebPack;
         PurchaseBodyTopText = Resources.Monetization.FVCUnlimitedConversionForInternetVideos;
         // Passes 80 to string.Format as argument {0}; the result is computed once and kept for
         // the instance's lifetime.
         PurchaseBodyDescriptionText = string.Format(Resources.Monetization.FsAdvancedSubscriptionChoosePlanTextFirstRow, 80);
         PurchaseBodyAdditionalDescriptionText = Resources.Monetization.ChooseSubscriptionPlanTextSecondRow;
         PayPalButtonText = Resources.Monetization.PayPalButtonText;
         PayWithCardButtonText = Resources.Monetization.PayWithCardButtonText;
      }
   }
}
