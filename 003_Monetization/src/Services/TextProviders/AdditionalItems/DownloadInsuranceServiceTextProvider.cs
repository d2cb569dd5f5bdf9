/*
 * Supplies title and description text for this additional item; each getter re-reads its resource
 * on every access instead of caching it.
 */
using Monetization.Resources;

namespace Monetization.Services.TextProviders.AdditionalItems
{
   public class DownloadInsuranceServiceTextProvider : IAdditionalItemTextProvider
   {
      public string Title => Resources.Monetization.DownloadInsuranceServiceStripeShoppingCartTitle;
      public string Description => Resources.Monetization.DownloadInsuranceServiceStripeShoppingCartDescription;
   }
}
