/*
 * Chooses the Stripe checkout text provider for an offer by its product, reading a feature toggle
 * on each call to pick one of two switches. Both switches map the same products to members of
 * per-pack provider classes, except that the enabled branch also maps six weekly trial products to
 * OneWeekTrial members. The factory creates nothing itself; it returns whatever those members
 * hold. Any product missing from the active switch, including every additional item, yields null,
 * so callers must check the result.
 */
using Monetization.Payments;
using Monetization.Services.TextProviders.PackForms;
using Toggling;

namespace Monetization.Services.TextProviders.Stripe
{
   /// <summary>
   /// Keeps no state; every result depends only on the offer's product and on the toggle value at
   /// call time.
   /// </summary>
   public class StripeCheckoutTextProviderFactory : IStripeCheckoutTextProviderFactory
   {
      /// <summary>
      /// offer must not be null, because both branches read offer.Product. Example:
      /// MonthExtendedMegaSubscription returns StripeCheckoutMegaPackTextProviders.OneMonth whether
      /// or not the toggle is on.
      /// </summary>
      public IStripeCheckoutTextProvider GetTextProvider(IOffer offer)
      {
         // When the LifetimePaymentAfterWeekIncompleteFeature toggle is on, this switch decides
         // the result and every case returns, so control never reaches the second switch.
         if (IncompleteFeatures.IsEnabled<LifetimePaymentAfterWeekIncompleteFeature>())
         {
            // Identical to the switch below apart from the six weekly trial cases; a product added
            // to only one switch returns null in the other branch.
            switch (offer.Product)
            {
               // Gold pack: week, month, unlimited, trial, sale and exit sale each map to their
               // own member.
               case Products.WeekExtendedGoldSubscription:
                  return StripeCheckoutGoldPackTextProviders.OneWeek;
               case Products.MonthExtendedGoldSubscription:
                  return StripeCheckoutGoldPackTextProviders.OneMonth;
               case Products.UnlimitedExtendedGoldSubscription:
                  return StripeCheckoutGoldPackTextProviders.Unlimited;
               // Present only in this branch; with the toggle off, this product falls to the
               // default and returns null.
               case Products.WeeklyExtendedGoldSubscriptionTrial:
                  return StripeCheckoutGoldPackTextProviders.OneWeekTrial;
               case Products.FvcGoldPackSale:
                  return StripeCheckoutGoldPackTextProviders.Sale;
               // Only the Gold pack has an exit-sale product in these mappings.
               case Products.FvcGoldPackExitSale:
                  return StripeCheckoutGoldPackTextProviders.Exit;
               // SuperSpeed maps week, month, sale, unlimited and, in this branch only, trial; it
               // has no exit-sale entry.
               case Products.WeekExtendedSuperSpeedSubscription:
                  return StripeCheckoutSuperSpeedPackTextProviders.OneWeek;
               case Products.MonthExtendedSuperSpeedSubscription:
                  return StripeCheckoutSuperSpeedPackTextProviders.OneMonth;
               case Products.FvcSuperSpeedPackSale:
                  return StripeCheckoutSuperSpeedPackTextProviders.Sale;
               case Products.UnlimitedExtendedSuperSpeedSubscription:
                  return StripeCheckoutSuperSpeedPackTextProviders.Unlimited;
               // A trial mapping available only while the toggle is on.
               case Products.WeeklyExtendedSuperSpeedSubscriptionTrial:
                  return StripeCheckoutSuperSpeedPackTextProviders.OneWeekTrial;
               // The remove-branding products carry a Customer suffix; month is listed before
               // week, and each maps to its matching member.
               case Products.MonthExtendedRemoveBrandingSubscriptionCustomer:
                  return StripeCheckoutRemoveBrandingTextProviders.OneMonth;
               case Products.WeekExtendedRemoveBrandingSubscriptionCustomer:
                  return StripeCheckoutRemoveBrandingTextProviders.OneWeek;
               case Products.FvcRemoveBrandingPackSale:
                  return StripeCheckoutRemoveBrandingTextProviders.Sale;
               case Products.UnlimitedExtendedRemoveBrandingSubscriptionCustomer:
                  return StripeCheckoutRemoveBrandingTextProviders.Unlimited;
               // A trial mapping present only in this branch.
               case Products.WeeklyExtendedRemoveBrandingSubscriptionCustomerTrial:
                  return StripeCheckoutRemoveBrandingTextProviders.OneWeekTrial;
               // The mega pack has month, half-year and unlimited entries; the half-year product
               // maps to SixMonths, and there is no week, sale or trial case in either branch.
               case Products.MonthExtendedMegaSubscription:
                  return StripeCheckoutMegaPackTextProviders.OneMonth;
               case Products.HalfYearExtendedMegaSubscription:
                  return StripeCheckoutMegaPackTextProviders.SixMonths;
               case Products.UnlimitedExtendedMegaSubscription:
                  return StripeCheckoutMegaPackTextProviders.Unlimited;
               // The web pack follows the week, month, sale, unlimited layout.
               case Products.WeekExtendedWebSubscription:
                  return StripeCheckoutWebPackTextProviders.OneWeek;
               case Products.MonthExtendedWebSubscription:
                  return StripeCheckoutWebPackTextProviders.OneMonth;
               case Products.FvcWebPackSale:
                  return StripeCheckoutWebPackTextProviders.Sale;
               case Products.UnlimitedExtendedWebSubscription:
                  return StripeCheckoutWebPackTextProviders.Unlimited;
               // A toggle-only trial mapping; the second switch returns null for this product.
               case Products.WeeklyExtendedWebSubscriptionTrial:
                  return StripeCheckoutWebPackTextProviders.OneWeekTrial;
               // Subtitles pack: the same five-entry layout as the web pack.
               case Products.WeekExtendedSubtitlesSubscription:
                  return StripeCheckoutSubtitlesPackTextProviders.OneWeek;
               case Products.MonthExtendedSubtitlesSubscription:
                  return StripeCheckoutSubtitlesPackTextProviders.OneMonth;
               case Products.FvcSubtitlesPackSale:
                  return StripeCheckoutSubtitlesPackTextProviders.Sale;
               case Products.UnlimitedExtendedSubtitlesSubscription:
                  return StripeCheckoutSubtitlesPackTextProviders.Unlimited;
               case Products.WeeklyExtendedSubtitlesSubscriptionTrial:
                  return StripeCheckoutSubtitlesPackTextProviders.OneWeekTrial;
               // The Audio-named products map to the Mp3 pack providers.
               case Products.WeekExtendedAudioSubscription:
                  return StripeCheckoutMp3PackTextProviders.OneWeek;
               case Products.MonthExtendedAudioSubscription:
                  return StripeCheckoutMp3PackTextProviders.OneMonth;
               case Products.FvcMp3PackSale:
                  return StripeCheckoutMp3PackTextProviders.Sale;
               case Products.UnlimitedExtendedAudioSubscription:
                  return StripeCheckoutMp3PackTextProviders.Unlimited;
               // The last of the six toggle-only trial cases.
               case Products.WeeklyExtendedAudioSubscriptionTrial:
                  return StripeCheckoutMp3PackTextProviders.OneWeekTrial;
               // The super-sale pack has only an unlimited entry.
               case Products.UnlimitedExtendedSuperSaleSubscription:
                  return StripeCheckoutSuperSalePackTextProviders.Unlimited;
               // The one-year product maps to OneYear and the lifetime product to Unlimited on the
               // infinite pack providers.
               case Products.Fac1YearSubscription:
                  return StripeCheckoutInfinitePackTextProviders.OneYear;
               case Products.FacInfiniteLifetime:
                  return StripeCheckoutInfinitePackTextProviders.Unlimited;
               // Any unlisted product, such as ProgramActivationKey, returns null rather than
               // throwing, unlike the additional-item factory.
               default:
                  return null;
            }
         }

         // Reached only with the toggle off; the same mapping minus the six weekly trial products,
         // which return null here.
         switch (offer.Product)
         {
            // Example: WeekExtendedGoldSubscription maps to OneWeek in both branches, while
            // WeeklyExtendedGoldSubscriptionTrial returns null here.
            case Products.WeekExtendedGoldSubscription:
               return StripeCheckoutGoldPackTextProviders.OneWeek;
            case Products.MonthExtendedGoldSubscription:
               return StripeCheckoutGoldPackTextProviders.OneMonth;
            case Products.UnlimitedExtendedGoldSubscription:
               return StripeCheckoutGoldPackTextProviders.Unlimited;
            case Products.FvcGoldPackSale:
               return StripeCheckoutGoldPackTextProviders.Sale;
            case Products.FvcGoldPackExitSale:
               return StripeCheckoutGoldPackTextProviders.Exit;
            case Products.WeekExtendedSuperSpeedSubscription:
               return StripeCheckoutSuperSpeedPackTextProviders.OneWeek;
            case Products.MonthExtendedSuperSpeedSubscription:
               return StripeCheckoutSuperSpeedPackTextProviders.OneMonth;
            case Products.FvcSuperSpeedPackSale:
               return StripeCheckoutSuperSpeedPackTextProviders.Sale;
            case Products.UnlimitedExtendedSuperSpeedSubscription:
               return StripeCheckoutSuperSpeedPackTextProviders.Unlimited;
            case Products.MonthExtendedRemoveBrandingSubscriptionCustomer:
               return StripeCheckoutRemoveBrandingTextProviders.OneMonth;
            case Products.WeekExtendedRemoveBrandingSubscriptionCustomer:
               return StripeCheckoutRemoveBrandingTextProviders.OneWeek;
            case Products.FvcRemoveBrandingPackSale:
               return StripeCheckoutRemoveBrandingTextProviders.Sale;
            case Products.UnlimitedExtendedRemoveBrandingSubscriptionCustomer:
               return StripeCheckoutRemoveBrandingTextProviders.Unlimited;
            // The mega pack entries match the first switch exactly, since that pack has no trial
            // product.
            case Products.MonthExtendedMegaSubscription:
               return StripeCheckoutMegaPackTextProviders.OneMonth;
            case Products.HalfYearExtendedMegaSubscription:
               return StripeCheckoutMegaPackTextProviders.SixMonths;
            case Products.UnlimitedExtendedMegaSubscription:
               return StripeCheckoutMegaPackTextProviders.Unlimited;
            case Products.WeekExtendedWebSubscription:
               return StripeCheckoutWebPackTextProviders.OneWeek;
            case Products.MonthExtendedWebSubscription:
               return StripeCheckoutWebPackTextProviders.OneMonth;
            case Products.FvcWebPackSale:
               return StripeCheckoutWebPackTextProviders.Sale;
            case Products.UnlimitedExtendedWebSubscription:
               return StripeCheckoutWebPackTextProviders.Unlimited;
            case Products.WeekExtendedSubtitlesSubscription:
               return StripeCheckoutSubtitlesPackTextProviders.OneWeek;
            case Products.MonthExtendedSubtitlesSubscription:
               return StripeCheckoutSubtitlesPackTextProviders.OneMonth;
            case Products.FvcSubtitlesPackSale:
               return StripeCheckoutSubtitlesPackTextProviders.Sale;
            case Products.UnlimitedExtendedSubtitlesSubscription:
               return StripeCheckoutSubtitlesPackTextProviders.Unlimited;
            case Products.WeekExtendedAudioSubscription:
               return StripeCheckoutMp3PackTextProviders.OneWeek;
            case Products.MonthExtendedAudioSubscription:
               return StripeCheckoutMp3PackTextProviders.OneMonth;
            case Products.FvcMp3PackSale:
               return StripeCheckoutMp3PackTextProviders.Sale;
            case Products.UnlimitedExtendedAudioSubscription:
               return StripeCheckoutMp3PackTextProviders.Unlimited;
            // The super-sale and infinite pack entries are unchanged from the toggled branch.
            case Products.UnlimitedExtendedSuperSaleSubscription:
               return StripeCheckoutSuperSalePackTextProviders.Unlimited;
            case Products.Fac1YearSubscription:
               return StripeCheckoutInfinitePackTextProviders.OneYear;
            case Products.FacInfiniteLifetime:
               return StripeCheckoutInfinitePackTextProviders.Unlimited;
            // Null for every product not listed above, including all six trial products.
            default:
               return null;
         }
      }
   }
}
