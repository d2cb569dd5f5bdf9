/*
 * Fills the purchase-form texts once at construction, with this pack's own header and top text and
 * the shared formatted first description row.
 */
using Monetization.Resources;

namespace Monetization.Services.TextProviders.PackForms
{
   public class SuperSpeedPackFormsTextProvider : PackFormsTextProviderBase
   {
      public SuperSpeedPackFormsTextProvider()
      {
         PurchaseHeader = Resources.Monetization.FVCInstallDravotoVideoConverterSuperSpeedPack;
         PurchaseBodyTopText = Resources.Monetization.FVCSuperSpeedPack;
         // The formatting happens once here, so the stored string does not follow any later change
         // in what the resource returns.
         PurchaseBodyDescriptionText = string.Format(Resources.Monetization.FsAdvancedSubscriptionChoosePlanTextFirstRow, 80);
         PurchaseBodyAdditionalDescriptionText = Resources.Monetization.ChooseSubscriptionPlanTextSecondRow;
         PayPalButtonText = Resources.Monetization.PayPalButtonText;
         PayWithCardButtonText = Resources.Monetization.PayWithCardButtonText;
      }
   }
}
