/*
 * Fills the six purchase-form texts from resources on construction; per-offer texts keep the base
 * class defaults.
 */
namespace Monetization.Services.TextProviders.PackForms
{
   public class RemoveBrandingPackFormsTextProvider : PackFormsTextProviderBase
   {
      public RemoveBrandingPackFormsTextProvider()
      {
         PurchaseHeader = Resources.Monetization.FVCInstallDravotoVideoConverterRemoveBrandingPack;
         PurchaseBodyTopText = Resources.Monetization.FVCRemoveBrandingPack;
         // Uses the plain first-row resource, which is the only text difference from
         // RemoveBrandingAdvancedSubscriptionFormsTextProvider.
         PurchaseBodyDescriptionText = Resources.Monetization.ChooseSubscriptionPlanTextFirstRow;
         PurchaseBodyAdditionalDescriptionText = Resources.Monetization.ChooseSubscriptionPlanTextSecondRow;
         PayPalButtonText = Resources.Monetization.PayPalButtonText;
         PayWithCardButtonText = Resources.Monetization.PayWithCardButtonText;
      }
   }
}
