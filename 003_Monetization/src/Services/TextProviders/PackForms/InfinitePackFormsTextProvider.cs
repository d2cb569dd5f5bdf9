/*
 * Populates the six purchase-form texts from resources in the constructor, with plain unformatted
 * description rows and base-default per-offer texts.
 */
namespace Monetization.Services.TextProviders.PackForms
{
   public class InfinitePackFormsTextProvider : PackFormsTextProviderBase
   {
      public InfinitePackFormsTextProvider()
      {
         // The header and top text come from their own resources, which none of the other
         // pack-form providers use.
         PurchaseHeader = Resources.Monetization.FACInfinitePackPurchaseHeader;
         PurchaseBodyTopText = Resources.Monetization.FACInfinitePackPurchaseBodyTop;
         PurchaseBodyDescriptionText = Resources.Monetization.ChooseSubscriptionPlanTextFirstRow;
         PurchaseBodyAdditionalDescriptionText = Resources.Monetization.ChooseSubscriptionPlanTextSecondRow;
         PayPalButtonText = Resources.Monetization.PayPalButtonText;
         PayWithCardButtonText = Resources.Monetization.PayWithCardButtonText;
      }
   }
}
