/*
 * Exposes this item's title and description as resource lookups evaluated on each read, in the
 * same way as the other additional-item providers.
 */
namespace Monetization.Services.TextProviders.AdditionalItems
{
   public class TechnicalSupportTextProvider : IAdditionalItemTextProvider
   {
      public string Title => Resources.Monetization.TechnicalSupportStripeShoppingCartTitle;
      public string Description => Resources.Monetization.TechnicalSupportStripeShoppingCartDescription;
   }
}
