/*
 * Assigns the six purchase-form texts from resources at construction, using unformatted
 * description rows and base-default per-offer texts.
 */
namespace Monetization.Services.TextProviders.PackForms
{
   public class PremiumPackFormsTextProvider : PackFormsTextProviderBase
   {
      public PremiumPackFormsTextProvider()
      {
         // Shares this header resource with FvdRemoveBrandingPackFormsTextProvider; its top text
         // resource is a different one.
         PurchaseHeader = Resources.Monetization.FVDInstallDravotoVideoDownloaderPremiumPackFull;
         PurchaseBodyTopText = Resources.Monetization.FVDUpgradeToKingLevel;
         PurchaseBodyDescriptionText = Resources.Monetization.ChooseSubscriptionPlanTextFirstRow;
         PurchaseBodyAdditionalDescriptionText = Resources.Monetization.ChooseSubscriptionPlanTextSecondRow;
         PayPalButtonText = Resources.Monetization.PayPalButtonText;
         PayWithCardButtonText = Resources.Monetization.PayWithCardButtonText;
      }
   }
}
