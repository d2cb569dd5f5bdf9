/*
 * Sets the six purchase-form texts from resources when constructed; the per-offer texts stay at
 * the base class defaults.
 */
namespace Monetization.Services.TextProviders.PackForms
{
   public class FvdRemoveBrandingPackFormsTextProvider : PackFormsTextProviderBase
   {
      public FvdRemoveBrandingPackFormsTextProvider()
      {
         // This header resource is the same one PremiumPackFormsTextProvider uses; only the top
         // text differs between the two.
         PurchaseHeader = Resources.Monetization.FVDInstallDravotoVideoDownloaderPremiumPackFull;
         PurchaseBodyTopText = Resources.Monetization.FVDRemoveBranding;
         PurchaseBodyDescriptionText = Resources.Monetization.ChooseSubscriptionPlanTextFirstRow;
         PurchaseBodyAdditionalDescriptionText = Resources.Monetization.ChooseSubscriptionPlanTextSecondRow;
         PayPalButtonText = Resources.Monetization.PayPalButtonText;
         PayWithCardButtonText = Resources.Monetization.PayWithCardButtonText;
      }
   }
}
