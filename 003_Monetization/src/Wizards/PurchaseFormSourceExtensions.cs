/*
 * Translates each MegaPackPurchaseFormSource value into the fixed lower-case, underscore-separated
 * label sent with analytics, using one extension method whose switch holds a separate case for
 * every mapped value.
 */
using System;

namespace Monetization.Wizards
{
    public static class PurchaseFormSourceExtensions
    {
        public static string ToAnalyticsString(this MegaPackPurchaseFormSource purchaseFormSource)
        {
            // Every enum value needs its own case here, because adding a value to the enum without
            // one still compiles and only reaches the default branch at run time.
            switch (purchaseFormSource)
            {
                case MegaPackPurchaseFormSource.FromMenu:
                    return "help_menu";
                // FromAds maps to "main_window" rather than to a label shaped like its name, so
                // labels cannot be derived from the member names.
                case MegaPackPurchaseFormSource.FromAds:
                    return "main_window";
                case MegaPackPurchaseFormSource.FromMainWindowButton:
                    return "new_megapack_button";
                case MegaPackPurchaseFormSource.FromWizard:
                    return "wizard";
                case MegaPackPurchaseFormSource.FromCustomWatermark:
                    return "custom_watermark";
                case MegaPackPurchaseFormSource.FromBanner:
                    return "banner";
                case MegaPackPurchaseFormSource.FromFormatProperties:
                    return "format_properties_window";
                case MegaPackPurchaseFormSource.FromNotificationPopup:
                    return "notification_popup";
                case MegaPackPurchaseFormSource.FromTrayOffer:
                    return "tray_offer";
                case MegaPackPurchaseFormSource.FromExit:
                    return "exit";
                case MegaPackPurchaseFormSource.FromConversion:
                    return "conversion";
                case MegaPackPurchaseFormSource.FromPasteUrl:
                    return "paste_url";
                case MegaPackPurchaseFormSource.FromMp3Offerwall:
                    return "mp3_offerwall";
                case MegaPackPurchaseFormSource.FromEditor:
                    return "editor";
                case MegaPackPurchaseFormSource.FromAddSubtitles:
                    return "add_subtitles";
                default:
                    // Unmapped values, including integers cast to the enum that match no member,
                    // throw with the offending value attached instead of returning a label.
                    throw new ArgumentOutOfRangeException(nameof(purchaseFormSource), purchaseFormSource, null);
            }
        }
    }
}
