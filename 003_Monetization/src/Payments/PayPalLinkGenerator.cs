/*
 * Turns a payment request into a PayPal payment link. GenerateLinkFor maps the offer's product to
 * an id string and chooses a subscription model from the injected price provider for subscription
 * products, or null otherwise. It also chooses a discount amount, then passes these with the
 * price, currency code, culture and a fallback link to a ServerSuppliedPayPalPayment, which
 * produces the link. The product lookup throws for any product it does not list, so every product
 * sold through this generator needs an entry there. Each call builds a new payment object and
 * nothing is kept between calls.
 */
using System;
using System.Net.Http;
using Analytics;
using Common.Tools;
using Monetization.Payments.DefaultPaymentUriProviders;
using Monetization.Payments.PriceProvidersInterfaces;

namespace Monetization.Payments
{
    public class PayPalLinkGenerator : ILinkGenerator
    {
        /// <summary>
        /// Fallback link kept when the constructor gets a null or blank link. It is wrapped in a
        /// DefaultUriProvider for every payment.
        /// </summary>
        private const string DefaultPaypalLink = "https://www.paypal.com/cgi-bin/webscr?cmd=_xclick&business=payments%40seller.example&item_name=Dravoto+Video+Converter+Mega+Pack+Unlimited&amount=0.95&lc=US&no_shipping=1&currency_code=USD";

        private readonly IEnvironmentProvider _environmentProvider;
        private readonly IAnalytics _analytics;
        private readonly HttpClient _httpClient;
        /// <summary>
        /// Passed unchanged to each payment.
        /// </summary>
        private readonly string _applicationCulture;
        /// <summary>
        /// Optional and null unless passed; only the subscription model builders read it.
        /// </summary>
        private readonly ISubscriptionPricesProvider _pricesProvider;
        /// <summary>
        /// Starts as the constant and is replaced only in the constructor, so it is never null or
        /// blank.
        /// </summary>
        private readonly string _paypalDefaultUriString = DefaultPaypalLink;


        /// <summary>
        /// Only a non-blank link replaces the default, so an empty or whitespace argument keeps the
        /// constant. The price provider may be omitted, but the short and long model builders
        /// dereference it, so it must be supplied whenever subscription products are sold.
        /// </summary>
        public PayPalLinkGenerator(IEnvironmentProvider environmentProvider, IAnalytics analytics, HttpClient httpClient, string applicationCulture, ISubscriptionPricesProvider pricesProvider = null, string defaultPaypalLink = null)
        {
            if (!string.IsNullOrWhiteSpace(defaultPaypalLink))
                _paypalDefaultUriString = defaultPaypalLink;
            _environmentProvider = environmentProvider;
            _analytics = analytics;
            _httpClient = httpClient;
            _applicationCulture = applicationCulture;
            _pricesProvider = pricesProvider;
        }


        public string GenerateLinkFor(IPaymentInfo paymentInfo)
        {
            // Built on each call from the stored string. new Uri throws UriFormatException if that
            // string is not a valid absolute URI, so a bad configured link fails here before any
            // other work.
            var defaultPaymentUriProvider = new DefaultUriProvider(new Uri(_paypalDefaultUriString));

            // Null for every product that the switch in GetAdvancedSubscription does not list.
            var advancedSubscription = this.GetAdvancedSubscription(paymentInfo);
            // GetProductId is evaluated while the arguments are built and throws for unmapped
            // products, so no payment is created for them. The currency code comes from the offer,
            // not from this generator.
            var payment = new ServerSuppliedPayPalPayment(GetProductId(paymentInfo.Offer.Product), paymentInfo.Offer.TotalPrice, _applicationCulture, null, _environmentProvider, _analytics, _httpClient, paymentInfo.Offer.Currency.ToCurrencyCode(), defaultPaymentUriProvider, advancedSubscription, GetDiscountAmountForProduct(paymentInfo.Offer.Product));
            // The session id is attached to the payment before GenerateLink, so it is already part
            // of the payment's state when the link is produced.
            payment.SetPaymentSessionGuid(paymentInfo.PaymentSessionId);

            return payment.GenerateLink();
        }

        /// <summary>
        /// Fixed prices that ignore the price provider: a first payment of 0.95 for one period of
        /// unit "W", then 4.95.
        /// </summary>
        [Obsolete]
        private PayPalAdvancedSubscriptionModel GetOneWeekSubscriptionForRegularPack()
        {
            return new PayPalAdvancedSubscriptionModel
                {
                    FirstPaymentPrice = 0.95m,
                    FirstPeriodLength = 1,
                    FirstPeriodTimeUnit = "W",
                    AfterPaymentPrice = 4.95m
                };
        }

        /// <summary>
        /// Fixed prices that ignore the price provider: 1.95 for one period of unit "M", then 9.95.
        /// </summary>
        [Obsolete]
        private PayPalAdvancedSubscriptionModel GetOneMonthSubscriptionForRegularPack()
        {
            return new PayPalAdvancedSubscriptionModel
            {
                FirstPaymentPrice = 1.95m,
                FirstPeriodLength = 1,
                FirstPeriodTimeUnit = "M",
                AfterPaymentPrice = 9.95m
            };
        }

        /// <summary>
        /// Returns the same values as GetLongPeriodSubscriptionForRegularPack, all read from the
        /// price provider.
        /// </summary>
        [Obsolete]
        private PayPalAdvancedSubscriptionModel GetSixMonthsSubscriptionForRegularPack()
        {
            return new PayPalAdvancedSubscriptionModel
            {
                FirstPaymentPrice = this._pricesProvider.GetInitialLongPeriodPrice(),
                FirstPeriodLength = this._pricesProvider.GetLongPeriodLength(),
                FirstPeriodTimeUnit = this._pricesProvider.GetLongPeriodUnit(),
                AfterPaymentPrice = this._pricesProvider.GetLongPeriodPrice()
            };
        }

        /// <summary>
        /// Every field comes from the provider. For example, an initial price of 0.95, length 1,
        /// unit "W" and price 4.95 give a first charge of 0.95 for one "W" period followed by 4.95.
        /// Throws NullReferenceException if no provider was given to the constructor.
        /// </summary>
        private PayPalAdvancedSubscriptionModel GetShortPeriodSubscriptionForRegularPack()
        {
            return new PayPalAdvancedSubscriptionModel
            {
                FirstPaymentPrice = this._pricesProvider.GetInitialShortPeriodPrice(),
                FirstPeriodLength = this._pricesProvider.GetShortPeriodLength(),
                FirstPeriodTimeUnit = this._pricesProvider.GetShortPeriodUnit(),
                AfterPaymentPrice = this._pricesProvider.GetShortPeriodPrice()
            };
        }

        /// <summary>
        /// Long-period counterpart of the short model, with the same requirement that a price
        /// provider was supplied.
        /// </summary>
        private PayPalAdvancedSubscriptionModel GetLongPeriodSubscriptionForRegularPack()
        {
            return new PayPalAdvancedSubscriptionModel
            {
                FirstPaymentPrice = this._pricesProvider.GetInitialLongPeriodPrice(),
                FirstPeriodLength = this._pricesProvider.GetLongPeriodLength(),
                FirstPeriodTimeUnit = this._pricesProvider.GetLongPeriodUnit(),
                AfterPaymentPrice = this._pricesProvider.GetLongPeriodPrice()
            };
        }

        /// <summary>
        /// The seven short-plan products, including MegaPackOneMonthEverywhere, get the
        /// short-period model. The nineteen month and six-month Sub products listed below get the
        /// long-period model.
        /// </summary>
        private PayPalAdvancedSubscriptionModel GetAdvancedSubscription(IPaymentInfo paymentInfo)
        {
            switch (paymentInfo.Offer.Product)
            {
                case Products.RemoveBrandingPackOneWeekSub:
                case Products.SubtitlesPackOneWeekSub:
                case Products.WebPackOneWeekSub:
                case Products.SuperSpeedPackOneWeekSub:
                case Products.Mp3PackOneWeekSub:
                case Products.GoldPackOneWeekSub:
                case Products.MegaPackOneMonthEverywhere:
                    return this.GetShortPeriodSubscriptionForRegularPack();
                // One-month and six-month products, plain and Second variants and
                // MegaPackSixMonthsEverywhere, all receive identical long-period values from the
                // provider.
                case Products.RemoveBrandingPackOneMonthSub:
                case Products.RemoveBrandingPackSixMonthsSub:
                case Products.SubtitlesPackOneMonthSub:
                case Products.SubtitlesPackSixMonthsSub:
                case Products.WebPackOneMonthSub:
                case Products.WebPackSixMonthsSub:
                case Products.SuperSpeedPackOneMonthSub:
                case Products.SuperSpeedPackSixMonthsSub:
                case Products.Mp3PackOneMonthSub:
                case Products.Mp3PackSixMonthsSub:
                case Products.GoldPackOneMonthSub:
                case Products.GoldPackSixMonthsSub:
                case Products.SecondRemoveBrandingPackOneMonthSub:
                case Products.SecondSubtitlesPackOneMonthSub:
                case Products.SecondWebPackOneMonthSub:
                case Products.SecondSuperSpeedPackOneMonthSub:
                case Products.SecondMp3PackOneMonthSub:
                case Products.SecondGoldPackOneMonthSub:
                case Products.MegaPackSixMonthsEverywhere:
                    return this.GetLongPeriodSubscriptionForRegularPack();
            }

            // Any other product, for example lifetime, sale, exit-offer, MegaPackOneMonth or
            // MegaPackSixMonths, gets no model, and null is passed to the payment.
            return null;//unknown
        }

        /// <summary>
        /// Returns 10 for the two mega-pack exit-offer products and 0 for every other product. For
        /// example, MegaPackUnlimitedExitOfferEverywhere gives 10 and WebPackUnlimitedSale gives 0.
        /// </summary>
        private static double GetDiscountAmountForProduct(Products product)
        {
            switch (product)
            {
                case Products.MegaPackUnlimitedExitOffer:
                case Products.MegaPackUnlimitedExitOfferEverywhere:
                    return 10;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Maps each product to the id string sent with the payment. Where cases are stacked,
        /// several products share one id, so editing that id changes it for every product in the
        /// group.
        /// </summary>
        private static string GetProductId(Products product)
        {
            switch (product)
            {
                case Products.AudioPackUnlimited:
                    return @"dravotoaudioconverterinfinitepackunlimited";
                case Products.AudioPackOneYear:
                    return @"dravotoaudioconverterinfinitepack1year";
                case Products.MegaPackUnlimited:
                    return @"dravotovideoconvertermegapackunlimited";
                case Products.MegaPackOneYear:
                    return @"dravotovideoconvertermegapack1year";
                case Products.WebPackOneYear:
                    return @"dravotovideoconverterwebpack1year";
                case Products.WebPackUnlimited:
                    return @"dravotovideoconverterwebpackunlimited";
                case Products.WebPackUnlimitedSale:
                    return @"webpacksale";
                case Products.GoldPackUnlimited:
                    return @"dravotovideoconvertergoldpackunlimited";
                case Products.GoldPackOneYear:
                    return @"dravotovideoconvertergoldpack1year";
                case Products.GoldPackUnlimitedSale:
                    return @"goldpacksale85";
                case Products.KingLevel:
                    return @"kinglevel";
                case Products.MegaPackUnlimitedExitOffer:
                    return "dravoto-gold-pack-exit-offer";
                // Two products share this id.
                case Products.RemoveBranding:
                case Products.RemoveBrandingPackUnlimited:
                    return @"dravotogoldpackunlimiteda";
                case Products.RemoveBrandingPackOneYear:
                    return @"dravotogoldpack1yeara";
                case Products.RemoveBrandingPackUnlimitedSale:
                    return @"removebrandingsale85";
                case Products.SubtitlesPackUnlimited:
                    return @"dravotovideoconvertersubtitlepackunlimited";
                case Products.SubtitlesPackOneYear:
                    return @"dravotovideoconvertersubtitle1year";
                case Products.SubtitlesPackUnlimitedSale:
                    return @"subtitlespacksale85";
                case Products.SuperSpeedPackUnlimited:
                    return @"superspeedpackunlimited";
                case Products.SuperSpeedPackOneYear:
                    return @"superspeedpack1year";
                case Products.SuperSpeedPackUnlimitedSale:
                    return @"superspeedpacksale45";
                case Products.Mp3PackUnlimited:
                    return @"videotomp3forever";
                case Products.Mp3PackOneYear:
                    return @"videotomp31year";
                case Products.Mp3PackUnlimitedSale:
                    return @"conversiontomp3sale85";
                case Products.FvdPremiumPack:
                    return "fvdpremiumpack";
                case Products.VideoDownloaderPremiumPackUnlimited:
                    return "dravotovideodownloaderpremiumpackunlimited";
                case Products.VideoDownloaderPremiumPackOneYear:
                    return "dravotovideodownloaderpremiumpack1year";
                // Three sale products share one id.
                case Products.VideoDownloaderPremiumPackUnlimitedSale:
                case Products.VideoDownloaderConversionPackUnlimitedSale:
                case Products.RemoveBrandingPackUnlimitedSaleInVideoDownloader:
                    return "premiumpacksale";
                case Products.VideoDownloaderConversionPackUnlimited:
                    return "premiumconversionunlimited";
                case Products.VideoDownloaderConversionPackOneYear:
                    return @"premiumconversion1year";
                case Products.FvdPremiumPackUnlimited:
                    return @"fvdpremiumpackunlimited";
                case Products.FvdPremiumPackOneYear:
                    return @"fvdpremiumpack1year";
                case Products.RemoveBrandingWebPackOneMonth:
                    return @"dravotoremovebrandingsubscriptionfor1month";
                case Products.VideoDownloaderPremiumPackOneMonthSubscription:
                    return @"dravotopremiumpacksubscriptionfor1month";
                case Products.FvdPremiumPackOneMonthSubscription:
                    return @"fvd-premium-pack-subscription-1-month";
                case Products.FvdPremiumPackSixMonthsSubscription:
                    return @"fvd-premium-pack-subscription-6-months";

                // In these one-month and six-month groups, each Second variant maps to the same id
                // as its plain counterpart.
                case Products.SecondGoldPackOneMonth:
                case Products.GoldPackOneMonth:
                    return "dravoto-gold-pack-1-month-sb";
                case Products.SecondGoldPackSixMonths:
                case Products.GoldPackSixMonths:
                    return "dravoto-gold-pack-6-month-sb";
                case Products.SecondSuperSpeedPackOneMonth:
                case Products.SuperSpeedPackOneMonth:
                    return "dravoto-super-speed-pack-1-month-sb";
                case Products.SecondSuperSpeedPackSixMonths:
                case Products.SuperSpeedPackSixMonths:
                    return "dravoto-super-speed-pack-6-month-sb";
                case Products.SecondWebPackOneMonth:
                case Products.WebPackOneMonth:
                    return "dravoto-web-pack-1-month-sb";
                case Products.SecondWebPackSixMonths:
                case Products.WebPackSixMonths:
                    return "dravoto-web-pack-6-month-sb";
                case Products.SecondMegaPackOneMonth:
                case Products.MegaPackOneMonth:
                    return "dravoto-mega-pack-1-month-sb";
                case Products.MegaPackSixMonths:
                case Products.SecondMegaPackSixMonths:
                    return "dravoto-mega-pack-6-months-sb";
                case Products.SecondMp3PackOneMonth:
                case Products.Mp3PackOneMonth:
                    return "dravoto-mp3-1-month-sb";
                case Products.SecondMp3PackSixMonths:
                case Products.Mp3PackSixMonths:
                    return "dravoto-mp3-6-month-sb";
                // The remove-branding groups also include the Sb products, so three products share
                // each of these two ids.
                case Products.SecondRemoveBrandingPackOneMonth:
                case Products.RemoveBrandingPackOneMonth:
                case Products.RemoveBrandingPackOneMonthSb:
                    return "dravoto-remove-branding-1-month-sb";
                case Products.SecondRemoveBrandingPackSixMonths:
                case Products.RemoveBrandingPackSixMonths:
                case Products.RemoveBrandingPackSixMonthsSb:
                    return "dravoto-remove-branding-6-month-sb";
                // Each Sub product has its own id. Unlike the groups above, the Second one-month
                // Sub variants get a distinct id rather than sharing the plain one.
                case Products.RemoveBrandingPackOneWeekSub:
                    return "dravoto-remove-branding-1-week-sub-promotion";
                case Products.RemoveBrandingPackOneMonthSub:
                    return "dravoto-remove-branding-1-month-sub-promotion";
                case Products.SecondRemoveBrandingPackOneMonthSub:
                    return "dravoto-remove-branding-1-month-secondposition-sub-promotion";
                case Products.RemoveBrandingPackSixMonthsSub:
                    return "dravoto-remove-branding-6-month-sub-promotion";
                case Products.SecondSubtitlesPackOneMonth:
                case Products.SubtitlesPackOneMonth:
                    return "dravoto-subtitles-pack-1-month-sb";
                case Products.SecondSubtitlesPackSixMonths:
                case Products.SubtitlesPackSixMonths:
                    return "dravoto-subtitles-pack-6-month-sb";
                case Products.SuperSalePack:
                    return "dravotosupersale";
                case Products.SubtitlesPackOneWeekSub:
                    return "dravoto-subtitles-pack-1-week-sub-promotion";
                case Products.SubtitlesPackOneMonthSub:
                    return "dravoto-subtitles-pack-1-month-sub-promotion";
                case Products.SecondSubtitlesPackOneMonthSub:
                    return "dravoto-subtitles-pack-1-month-secondposition-sub-promotion";
                case Products.SubtitlesPackSixMonthsSub:
                    return "dravoto-subtitles-pack-6-months-sub-promotion";
                case Products.WebPackOneWeekSub:
                    return "dravoto-web-pack-1-week-sub-promotion";
                case Products.WebPackOneMonthSub:
                    return "dravoto-web-pack-1-month-sub-promotion";
                case Products.SecondWebPackOneMonthSub:
                    return "dravoto-web-pack-1-month-secondposition-sub-promotion";
                case Products.WebPackSixMonthsSub:
                    return "dravoto-web-pack-6-months-sub-promotion";
                case Products.Mp3PackOneWeekSub:
                    return "dravoto-mp3-1-week-sub-promotion";
                case Products.Mp3PackOneMonthSub:
                    return "dravoto-mp3-1-month-sub-promotion";
                case Products.SecondMp3PackOneMonthSub:
                    return "dravoto-mp3-1-month-secondposition-sub-promotion";
                case Products.Mp3PackSixMonthsSub:
                    return "dravoto-mp3-6-months-sub-promotion";
                case Products.SuperSpeedPackOneWeekSub:
                    return "dravoto-super-speed-pack-1-week-sub-promotion";
                case Products.SuperSpeedPackOneMonthSub:
                    return "dravoto-super-speed-pack-1-month-sub-promotion";
                case Products.SecondSuperSpeedPackOneMonthSub:
                    return "dravoto-super-speed-pack-1-month-secondposition-sub-promotion";
                case Products.SuperSpeedPackSixMonthsSub:
                    return "dravoto-super-speed-pack-6-months-sub-promotion";
                case Products.GoldPackOneWeekSub:
                    return "dravoto-gold-pack-1-week-sub-promotion";
                case Products.GoldPackOneMonthSub:
                    return "dravoto-gold-pack-1-month-sub-promotion";
                case Products.SecondGoldPackOneMonthSub:
                    return "dravoto-gold-pack-1-month-secondposition-sub-promotion";
                case Products.GoldPackSixMonthsSub:
                    return "dravoto-gold-pack-6-months-sub-promotion";
                // The mega pack Everywhere products each map to a distinct id, including the
                // lifetime, sale, exit-offer, trial and week variants.
                case Products.MegaPackOneMonthEverywhere:
                    return "dravoto-mega-pack-1-week-sub-promotion";
                case Products.MegaPackSixMonthsEverywhere:
                    return "dravoto-mega-pack-1-month-secondposition-sub-promotion";
                case Products.MegaPackUnlimitedEverywhere:
                    return "dravoto-mega-pack-lifetime";
                case Products.MegaPackUnlimitedSaleEverywhere:
                    return "dravoto-mega-pack-lifetime-sale";
                case Products.MegaPackUnlimitedExitOfferEverywhere:
                    return "dravoto-mega-pack-lifetime-exit-offer";
                case Products.MegaPackOneMonthTrialEverywhere:
                    return "dravoto-mega-pack-1-week-trial";
                case Products.MegaPackOneWeekSubEverywhere:
                    return "dravoto-mega-pack-1-week-sub-promotion-10";

                // Undefined throws InvalidOperationException, and any product not listed throws
                // ArgumentOutOfRangeException. Both propagate out of GenerateLinkFor because this
                // method runs while the payment's arguments are built.
                case Products.Undefined:
                    throw new InvalidOperationException("Unknown product");
                default:
                    throw new ArgumentOutOfRangeException("Product not found");
            }
        }
    }
}
