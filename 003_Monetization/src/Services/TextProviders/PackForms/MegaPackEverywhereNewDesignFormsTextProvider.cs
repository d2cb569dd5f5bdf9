/*
 * Sets the purchase-form texts at construction; the header is shared with
 * MegaPackNewDesignFormsTextProvider, while the top text and formatted description match
 * GoldPackFormsTextProvider.
 */
using Monetization.Resources;

namespace Monetization.Services.TextProviders.PackForms
{
   public class MegaPackEverywhereNewDesignFormsTextProvider : PackFormsTextProviderBase
   {
      public MegaPackEverywhereNewDesignFormsTextProvider()
      {
         PurchaseHeader = Resources.Monetization.FVCMegaPackPurchaseHeader;
         PurchaseBodyTopText = Resources.Monetization.FVCUpgradeToKingLevel;
         // The first description row is formatted once with 80 as argument {0} and then stays
         // fixed for the object's lifetime.
         PurchaseBodyDescriptionText = string.Format(Resources.Monetization.FsAdvancedSubscriptionChoosePlanTextFirstRow, 80);
         PurchaseBodyAdditionalDescriptionText = Resources.Monetization.ChooseSubscriptionPlanTextSecondRow;
         PayPalButtonText = Resources.Monetization.PayPalButtonText;
         PayWithCardButtonText = Resources.Monetization.PayWithCardButtonText;
      }
   }
}
