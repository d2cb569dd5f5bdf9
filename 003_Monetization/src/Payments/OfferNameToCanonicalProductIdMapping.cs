/*
 * Maps a product to its fixed id string through one switch with a literal for each product. Fvc
 * products get ids beginning with "fvc-", and the rest share one other prefix; after the prefix
 * comes the pack, then the period. No two cases return the same id, so each id points back to a
 * single product. A Products member added without a case falls to the default branch and fails at
 * run time, not at compile time.
 */
using System;

namespace Monetization.Payments
{
    /// <summary>
    /// The store id of each product the pack-page offer factories make, and of the WithPromotion
    /// forms of the gold and mega-everywhere Fvc subscriptions.
    /// </summary>
    public static class OfferNameToCanonicalProductIdMapping
    {
        /// <summary>
        /// Unknown throws InvalidOperationException. Any product not listed throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static string GetCanonicalProductId(Products product)
        {
            // The cases are grouped by pack: the non-Fvc web, gold, mega, mega everywhere, mp3,
            // subtitles, super speed, remove branding and super sale products come first, then the
            // Fvc packs in a similar order. The order affects only reading, never the result.
            switch (product)
            {
                // The non-Fvc web, gold, mp3, subtitles, super speed and remove branding packs
                // each have four ids, ending in "-1-week-sub", "-1-month-secondposition-sub",
                // "-lifetime" and "-lifetime-sale". For example, WebPackOneWeekSub's id ends in
                // "web-pack-1-week-sub".
                case Products.WebPackOneWeekSub:
                    return "dravoto-web-pack-1-week-sub";
                // The Second...OneMonthSub members put "secondposition" between the period and
                // "-sub".
                case Products.SecondWebPackOneMonthSub:
                    return "dravoto-web-pack-1-month-secondposition-sub";
                // In non-Fvc ids, Unlimited members map to "lifetime", so WebPackUnlimited's id
                // ends in "web-pack-lifetime". Fvc unlimited members keep "unlimited".
                case Products.WebPackUnlimited:
                    return "dravoto-web-pack-lifetime";
                case Products.WebPackUnlimitedSale:
                    return "dravoto-web-pack-lifetime-sale";
                case Products.GoldPackOneWeekSub:
                    return "dravoto-gold-pack-1-week-sub";
                case Products.SecondGoldPackOneMonthSub:
                    return "dravoto-gold-pack-1-month-secondposition-sub";
                case Products.GoldPackUnlimited:
                    return "dravoto-gold-pack-lifetime";
                case Products.GoldPackUnlimitedSale:
                    return "dravoto-gold-pack-lifetime-sale";
                // The non-Fvc mega packs have no week subscriptions. They take "1-month",
                // "6-months" and "lifetime", with no "-sub" suffix.
                case Products.MegaPackOneMonth:
                    return "dravoto-mega-pack-1-month";
                case Products.MegaPackSixMonths:
                    return "dravoto-mega-pack-6-months";
                case Products.MegaPackUnlimited:
                    return "dravoto-mega-pack-lifetime";
                // Everywhere members insert "-everywhere" after "mega-pack", so
                // MegaPackOneMonthEverywhere's id ends in "mega-pack-everywhere-1-month".
                case Products.MegaPackOneMonthEverywhere:
                    return "dravoto-mega-pack-everywhere-1-month";
                case Products.MegaPackSixMonthsEverywhere:
                    return "dravoto-mega-pack-everywhere-6-months";
                case Products.MegaPackUnlimitedEverywhere:
                    return "dravoto-mega-pack-everywhere-lifetime";
                // This exit offer id sits under the everywhere mega pack and adds "-exit-offer"
                // after "lifetime".
                case Products.MegaPackUnlimitedExitOfferEverywhere:
                    return "dravoto-mega-pack-everywhere-lifetime-exit-offer";
                case Products.Mp3PackOneWeekSub:
                    return "dravoto-mp3-pack-1-week-sub";
                case Products.SecondMp3PackOneMonthSub:
                    return "dravoto-mp3-pack-1-month-secondposition-sub";
                case Products.Mp3PackUnlimited:
                    return "dravoto-mp3-pack-lifetime";
                case Products.Mp3PackUnlimitedSale:
                    return "dravoto-mp3-pack-lifetime-sale";
                case Products.SubtitlesPackOneWeekSub:
                    return "dravoto-subtitles-pack-1-week-sub";
                case Products.SecondSubtitlesPackOneMonthSub:
                    return "dravoto-subtitles-pack-1-month-secondposition-sub";
                case Products.SubtitlesPackUnlimited:
                    return "dravoto-subtitles-pack-lifetime";
                case Products.SubtitlesPackUnlimitedSale:
                    return "dravoto-subtitles-pack-lifetime-sale";
                case Products.SuperSpeedPackOneWeekSub:
                    return "dravoto-super-speed-pack-1-week-sub";
                case Products.SecondSuperSpeedPackOneMonthSub:
                    return "dravoto-super-speed-pack-1-month-secondposition-sub";
                case Products.SuperSpeedPackUnlimited:
                    return "dravoto-super-speed-pack-lifetime";
                case Products.SuperSpeedPackUnlimitedSale:
                    return "dravoto-super-speed-pack-lifetime-sale";
                case Products.RemoveBrandingPackOneWeekSub:
                    return "dravoto-remove-branding-pack-1-week-sub";
                case Products.SecondRemoveBrandingPackOneMonthSub:
                    return "dravoto-remove-branding-pack-1-month-secondposition-sub";
                case Products.RemoveBrandingPackUnlimited:
                    return "dravoto-remove-branding-pack-lifetime";
                case Products.RemoveBrandingPackUnlimitedSale:
                    return "dravoto-remove-branding-pack-lifetime-sale";
                // This super sale id has no period suffix, unlike the Fvc one,
                // "fvc-super-sale-pack-unlimited".
                case Products.SuperSalePack:
                    return "dravoto-super-sale-pack";
                // The Fvc members with no pack in their names (FvcShortPeriod, FvcTrialPeriod,
                // FvcUnlimitedPeriod and FvcShortPeriodWithDiscount) map to web pack ids such as
                // "fvc-web-pack-short-period".
                case Products.FvcShortPeriod:
                    return "fvc-web-pack-short-period";
                case Products.FvcTrialPeriod:
                    return "fvc-web-pack-trial-period";
                case Products.FvcUnlimitedPeriod:
                    return "fvc-web-pack-unlimited";
                // WithDiscount members add "-discount" after the period, so
                // FvcShortPeriodMp3WithDiscount gives "fvc-mp3-pack-short-period-discount".
                case Products.FvcShortPeriodWithDiscount:
                    return "fvc-web-pack-short-period-discount";
                case Products.FvcShortPeriodGold:
                    return "fvc-gold-pack-short-period";
                // WithPromotion members add "-promotion" after the period. Only the gold and mega
                // everywhere packs have them, and the gold long period exists only in its
                // promotion form.
                case Products.FvcShortPeriodGoldWithPromotion:
                    return "fvc-gold-pack-short-period-promotion";
                case Products.FvcLongPeriodGoldWithPromotion:
                    return "fvc-gold-pack-long-period-promotion";
                case Products.FvcTrialPeriodGold:
                    return "fvc-gold-pack-trial-period";
                case Products.FvcUnlimitedPeriodGold:
                    return "fvc-gold-pack-unlimited";
                case Products.FvcShortPeriodGoldWithDiscount:
                    return "fvc-gold-pack-short-period-discount";
                // The Fvc mega packs use "short-period", "long-period" and "unlimited", with no
                // trial or discount ids.
                case Products.FvcShortPeriodMega:
                    return "fvc-mega-pack-short-period";
                case Products.FvcLongPeriodMega:
                    return "fvc-mega-pack-long-period";
                case Products.FvcUnlimitedPeriodMega:
                    return "fvc-mega-pack-unlimited";
                case Products.FvcShortPeriodMegaEverywhere:
                    return "fvc-mega-pack-everywhere-short-period";
                case Products.FvcLongPeriodMegaEverywhere:
                    return "fvc-mega-pack-everywhere-long-period";
                case Products.FvcShortPeriodMegaEverywhereWithPromotion:
                    return "fvc-mega-pack-everywhere-short-period-promotion";
                case Products.FvcLongPeriodMegaEverywhereWithPromotion:
                    return "fvc-mega-pack-everywhere-long-period-promotion";
                case Products.FvcUnlimitedPeriodMegaEverywhere:
                    return "fvc-mega-pack-everywhere-unlimited";
                // The Fvc exit offer maps to the plain mega pack,
                // "fvc-mega-pack-unlimited-exit-offer", with no "everywhere". The non-Fvc exit
                // offer above is an everywhere id.
                case Products.FvcUnlimitedPeriodMegaExitOffer:
                    return "fvc-mega-pack-unlimited-exit-offer";
                case Products.FvcShortPeriodMp3:
                    return "fvc-mp3-pack-short-period";
                case Products.FvcTrialPeriodMp3:
                    return "fvc-mp3-pack-trial-period";
                case Products.FvcUnlimitedPeriodMp3:
                    return "fvc-mp3-pack-unlimited";
                case Products.FvcShortPeriodMp3WithDiscount:
                    return "fvc-mp3-pack-short-period-discount";
                case Products.FvcShortPeriodSubtitles:
                    return "fvc-subtitles-pack-short-period";
                case Products.FvcTrialPeriodSubtitles:
                    return "fvc-subtitles-pack-trial-period";
                case Products.FvcUnlimitedPeriodSubtitles:
                    return "fvc-subtitles-pack-unlimited";
                case Products.FvcShortPeriodSubtitlesWithDiscount:
                    return "fvc-subtitles-pack-short-period-discount";
                case Products.FvcShortPeriodSuperSpeed:
                    return "fvc-super-speed-pack-short-period";
                case Products.FvcTrialPeriodSuperSpeed:
                    return "fvc-super-speed-pack-trial-period";
                case Products.FvcUnlimitedPeriodSuperSpeed:
                    return "fvc-super-speed-pack-unlimited";
                case Products.FvcShortPeriodSuperSpeedWithDiscount:
                    return "fvc-super-speed-pack-short-period-discount";
                case Products.FvcShortPeriodRemoveBranding:
                    return "fvc-remove-branding-pack-short-period";
                case Products.FvcTrialPeriodRemoveBranding:
                    return "fvc-remove-branding-pack-trial-period";
                case Products.FvcUnlimitedPeriodRemoveBranding:
                    return "fvc-remove-branding-pack-unlimited";
                case Products.FvcShortPeriodRemoveBrandingWithDiscount:
                    return "fvc-remove-branding-pack-short-period-discount";
                case Products.FvcUnlimitedPeriodSuperSale:
                    return "fvc-super-sale-pack-unlimited";
                // Unknown gets its own exception type, so a caller can tell it apart from a
                // product that simply has no case.
                case Products.Unknown:
                    throw new InvalidOperationException("Unknown product");
                // Every other value lands here: members of Products with no case, and ints cast to
                // Products that name no member. The value itself goes into the exception.
                default:
                    throw new ArgumentOutOfRangeException(nameof(product), product, null);
            }
        }
    }
}
