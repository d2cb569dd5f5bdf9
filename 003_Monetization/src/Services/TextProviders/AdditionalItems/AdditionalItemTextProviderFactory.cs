/*
 * Maps each of three products to a freshly created additional-item text provider; every call
 * builds a new instance.
 */
using System;
using Monetization.Payments;

namespace Monetization.Services.TextProviders.AdditionalItems
{
   public class AdditionalItemTextProviderFactory : IAdditionalItemTextProviderFactory
   {
      public IAdditionalItemTextProvider GetTextProvider(Products product)
      {
         switch (product)
         {
            case Products.ProgramActivationKey:
               return new ProgramActivationKeyTextProvider();
            case Products.DownloadInsuranceService:
               return new DownloadInsuranceServiceTextProvider();
            case Products.TechnicalSupport:
               return new TechnicalSupportTextProvider();
            // Every other product throws ArgumentException whose message names the value, so
            // callers must filter products first.
            default:
               throw new ArgumentException($"{nameof(product)} {product} is not additional item!");
         }
      }
   }
}
