/*
 * Sets only the header and the two button texts from resources; the three body texts are assigned
 * empty strings.
 */
namespace Monetization.Services.TextProviders.PackForms
{
   public class SuperSalePackFormsTextProvider : PackFormsTextProviderBase
   {
      public SuperSalePackFormsTextProvider()
      {
         PurchaseHeader = Resources.Monetization.FVCInstallDravotoVideoConverterSuperSalePack;
         // Assigned explicitly, because the base class gives these properties no initializer and
         // they would otherwise stay null.
         PurchaseBodyTopText = "";
         PurchaseBodyDescriptionText = "";
         PurchaseBodyAdditionalDescriptionText = "";
         PayPalButtonText = Resources.Monetization.PayPalButtonText;
         PayWithCardButtonText = Resources.Monetization.PayWithCardButtonText;
      }
   }
}
