/*
 * Returns the title and description resources for this item, re-read from the resource class on
 * each property access.
 */
namespace Monetization.Services.TextProviders.AdditionalItems
{
   public class ProgramActivationKeyTextProvider : IAdditionalItemTextProvider
   {
      public string Title => Resources.Monetization.ProgramActivationKeyStripeShoppingCartTitle;
      public string Description => Resources.Monetization.ProgramActivationKeyStripeShoppingCartDescription;
   }
}
