/*
 * Fills the six pack-form texts once in the constructor from resources, keeping the base class
 * defaults for the per-offer description texts.
 */
namespace Monetization.Services.TextProviders.PackForms
{
   public class ConversionPremiumPackFormsTextProvider : PackFormsTextProviderBase
   {
      public ConversionPremiumPackFormsTextProvider()
      {
         PurchaseHeader = Resources.Monetization.FVDInstallDravotoVideoDownloaderPremiumPack;
         PurchaseBodyTopText = Resources.Monetization.FVDConvertToMp3AndAvi;
         // Both description rows use the plain resources, unlike the providers that format the
         // first row with 80.
         PurchaseBodyDescriptionText = Resources.Monetization.ChooseSubscriptionPlanTextFirstRow;
         PurchaseBodyAdditionalDescriptionText = Resources.Monetization.ChooseSubscriptionPlanTextSecondRow;
         PayPalButtonText = Resources.Monetization.PayPalButtonText;
         PayWithCardButtonText = Resources.Monetization.PayWithCardButtonText;
      }
   }
}
