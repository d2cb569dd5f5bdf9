/*
 * Pins the offer lists that the pack factories build from a Prices instance: which products, offer
 * types and pack types appear in what order, and which total, regular and crossed-out prices and
 * add-on items each carries. Subscription offers are SubscriptionOffer instances, with a
 * first-period TotalPrice and a RegularPrice charged afterwards. Lifetime offers are plain Offer
 * instances. Further tests show that a factory keeps the currency it read at construction, and
 * which factories cast the price provider passed to each method.
 */
using System;
using System.Linq;
using Monetization.Payments;
using Xunit;

namespace Monetization.Tests
{
    public class OffersTests
    {
        /// <summary>
        /// The same Prices goes to each factory constructor and to every Get call. A new instance
        /// per test keeps the currency change below from leaking into other tests.
        /// </summary>
        private readonly Prices _prices = new Prices();

        [Fact]
        public void PackPageOffersAreShortLongAndLifetimePlans()
        {
            var offers = new PackOffersFactory(_prices).GetWebPackOffers(_prices).ToArray();

            // The order short, long, lifetime is what LinksTests relies on when it indexes offers.
            Assert.Equal(new[] { Products.WebPackOneWeekSub, Products.SecondWebPackOneMonthSub, Products.WebPackUnlimited }, offers.Select(o => o.Product));
            Assert.Equal(new[] { OfferType.Week, OfferType.LongTrialSubscription, OfferType.Permanent }, offers.Select(o => o.Type));
            Assert.All(offers, o => Assert.Equal(PackType.Web, o.Pack));
            // The week subscription charges 0.95 first, then 4.95 per week, and shows 5.95 crossed
            // out.
            var week = (SubscriptionOffer)offers[0];
            Assert.Equal(0.95m, week.TotalPrice);
            Assert.Equal(4.95m, week.RegularPrice);
            Assert.Equal(5.95m, week.CrossedOutPrice);
            Assert.Equal(1.95m, offers[1].TotalPrice);
            Assert.Equal(9.95m, ((SubscriptionOffer)offers[1]).RegularPrice);
            // The lifetime entry is a plain Offer, not a SubscriptionOffer, so it has no
            // RegularPrice.
            var lifetime = (Offer)offers[2];
            Assert.IsNotType<SubscriptionOffer>(lifetime);
            Assert.Equal(29.95m, lifetime.TotalPrice);
            Assert.Equal(49.95m, lifetime.CrossedOutPrice);
            // Only the lifetime offer carries add-ons: three items in this order at 2.95 each. The
            // week subscription has none.
            Assert.Equal(new[] { Products.AdditionalKingLevel, Products.ConversionToMP3, Products.AdditionalRemoveBranding }, lifetime.AdditionalItems.Select(i => i.Product));
            Assert.All(lifetime.AdditionalItems, i => Assert.Equal(2.95m, i.Price));
            Assert.Empty(week.AdditionalItems);
        }

        [Fact]
        public void MegaPageUsesMonthAndSixMonthPlans()
        {
            var offers = new PackOffersFactory(_prices).GetMegaPackOffers(_prices).ToArray();

            Assert.Equal(new[] { Products.MegaPackOneMonth, Products.MegaPackSixMonths, Products.MegaPackUnlimited }, offers.Select(o => o.Product));
            // The Mega page swaps the week plan for a SecondLongTrialSubscription six-month plan,
            // still ending with the permanent pack.
            Assert.Equal(new[] { OfferType.LongTrialSubscription, OfferType.SecondLongTrialSubscription, OfferType.Permanent }, offers.Select(o => o.Type));
            var everywhere = new PackOffersFactory(_prices).GetMegaPackEverywhereOffers(_prices).ToArray();
            // Index 1 of the Mega Everywhere list renews at 9.95.
            Assert.Equal(9.95m, ((SubscriptionOffer)everywhere[1]).RegularPrice);
        }

        [Fact]
        public void SingleOffersAreLifetimeWithoutCrossedOutPrice()
        {
            var factory = new PackOffersFactory(_prices);
            var exit = (Offer)factory.GetPackThroughExitOffer(_prices);
            var superSale = (Offer)factory.GetSuperSalePackOffer(_prices);
            var discounts = new[]
            {
                factory.GetDiscountWebPackOffer(_prices), factory.GetDiscountGoldPackOffers(_prices), factory.GetDiscountMp3PackOffers(_prices),
                factory.GetDiscountSubtitlesPackOffers(_prices), factory.GetDiscountSuperSpeedPackOffers(_prices), factory.GetDiscountRemoveBrandingPackOffers(_prices)
            };

            Assert.Equal(Products.MegaPackUnlimitedExitOfferEverywhere, exit.Product);
            Assert.Equal(29.95m, exit.TotalPrice);
            // CrossedOutPrice is 0 on the exit offer, while it keeps the three add-ons the
            // lifetime web offer has.
            Assert.Equal(0, exit.CrossedOutPrice);
            Assert.Equal(3, exit.AdditionalItems.Length);
            // The super sale offer belongs to no pack, so its PackType is Undefined.
            Assert.Equal(PackType.Undefined, superSale.Pack);
            Assert.Equal(Products.SuperSalePack, superSale.Product);
            Assert.Equal(new[] { Products.WebPackUnlimitedSale, Products.GoldPackUnlimitedSale, Products.Mp3PackUnlimitedSale, Products.SubtitlesPackUnlimitedSale, Products.SuperSpeedPackUnlimitedSale, Products.RemoveBrandingPackUnlimitedSale },
                discounts.Select(o => o.Product));
            // All six single-pack discounts share one price, 14.95, and are permanent offers.
            Assert.All(discounts, o => Assert.Equal(14.95m, o.TotalPrice));
            Assert.All(discounts, o => Assert.Equal(OfferType.Permanent, o.Type));
        }

        [Fact]
        public void OffersKeepTheCurrencyReadAtConstruction()
        {
            // Currency is EUR when the factory is built and GBP when GetGoldPackOffers runs with
            // the same Prices. The offers still say EUR, so currency comes from the
            // construction-time read.
            _prices.Currency = Currency.EUR;
            var factory = new PackOffersFactory(_prices);
            _prices.Currency = Currency.GBP;

            Assert.All(factory.GetGoldPackOffers(_prices), o => Assert.Equal(Currency.EUR, o.Currency));
        }

        [Fact]
        public void TrialOffersArePromoTrialAndStandard()
        {
            var offers = new PackOffersFactoryWithTrial(_prices).GetWebPackOffers(_prices).ToArray();

            Assert.Equal(new[] { Products.FvcShortPeriod, Products.FvcTrialPeriod, Products.FvcUnlimitedPeriod }, offers.Select(o => o.Product));
            Assert.Equal(new[] { OfferType.Promo, OfferType.Trial, OfferType.Standard }, offers.Select(o => o.Type));
            Assert.All(offers, o => Assert.Equal(PackType.FormatConverter, o.Pack));
            // The trial subscription charges 0.5 first, then 19.95, and shows 24.95 crossed out.
            // All three trial offers are FormatConverter packs.
            var trial = (SubscriptionOffer)offers[1];
            Assert.Equal(0.5m, trial.TotalPrice);
            Assert.Equal(19.95m, trial.RegularPrice);
            Assert.Equal(24.95m, trial.CrossedOutPrice);
            Assert.Equal(3, ((Offer)offers[2]).AdditionalItems.Length);
        }

        [Fact]
        public void TrialMegaEverywhereOffersNeedOnlyCrossedOutPrices()
        {
            var offers = new PackOffersFactoryWithTrial(_prices).GetMegaPackEverywhereOffers(_prices).ToArray();

            // The Mega Everywhere trial list uses SecondStep for its middle plan and, unlike the
            // web list, gives its lifetime offer no add-ons.
            Assert.Equal(new[] { OfferType.Promo, OfferType.SecondStep, OfferType.Standard }, offers.Select(o => o.Type));
            Assert.Equal(9.95m, ((SubscriptionOffer)offers[1]).RegularPrice);
            Assert.Empty(((Offer)offers[2]).AdditionalItems);
        }

        [Fact]
        public void PremiumPackOffersAreOneMonthSixMonthsAndLifetime()
        {
            var offers = new FvdPackOffersFactory(_prices).GetPremiumPackOffers(_prices).ToArray();

            Assert.Equal(new[] { Products.FvdPremiumPackSubscription1Month, Products.FvdPremiumPackSubscription6Months, Products.FvdLongPeriod }, offers.Select(o => o.Product));
            // The six-month premium plan is typed LifetimeOffer, and none of the three premium
            // offers shows a crossed-out price.
            Assert.Equal(new[] { OfferType.SecondStep, OfferType.LifetimeOffer, OfferType.Standard }, offers.Select(o => o.Type));
            Assert.Equal(new[] { 4.95m, 9.95m, 29.95m }, offers.Select(o => o.TotalPrice));
            Assert.All(offers, o => Assert.Equal(0, ((Offer)o).CrossedOutPrice));
        }

        [Fact]
        public void ProviderWithoutTheInterfacesCastToFails()
        {
            // This provider fails the cast that PackOffersFactory and PackOffersFactoryWithTrial
            // apply to the prices argument, so both throw InvalidCastException.
            // FvdPackOffersFactory still builds its three offers from it.
            var prices = new SubscriptionPricesOnly();

            Assert.Throws<InvalidCastException>(() => new PackOffersFactory(_prices).GetWebPackOffers(prices));
            Assert.Throws<InvalidCastException>(() => new PackOffersFactoryWithTrial(_prices).GetGoldPackOffers(prices));
            Assert.Equal(3, new FvdPackOffersFactory(_prices).GetPremiumPackOffers(prices).Count());
        }
    }
}
