/*
 * Checks how the payment link generators turn a PaymentInfo into a checkout URL. PayPal links are
 * requested from a local PaymentServer that is started on a free port for each call. The tests
 * assert the exact query string that comes back, or the fallback link plus a failure event when
 * nothing listens. Store and contextual commerce links are built without a server, from the
 * product id, price, currency or country and the session. Each generator is also checked to throw
 * InvalidOperationException for an undefined or unknown product and ArgumentOutOfRangeException
 * for a product it has no id for.
 */
using System;
using System.Linq;
using System.Net.Http;
using Analytics.Events;
using DravotoCommon.Payment;
using Monetization.Payments;
using Monetization.Payments.DefaultPaymentUriProviders;
using SplitTesting;
using SplitTesting.Tests;
using Xunit;

namespace Monetization.Tests
{
    public class LinksTests
    {
        /// <summary>
        /// A fixed session lets expected links append it verbatim, as the custom, referrer or
        /// session parameter.
        /// </summary>
        private static readonly Guid Session = Guid.Parse("0f8fad5b-d9cb-469f-a165-70867728950e");
        /// <summary>
        /// xUnit builds a new class instance per test, so prices, analytics log and port are fresh
        /// each time and _analytics.Events holds only the current test's events.
        /// </summary>
        private readonly Prices _prices = new Prices();
        private readonly AnalyticsLog _analytics = new AnalyticsLog();
        /// <summary>
        /// The generator and the PaymentServer in PayPalLinkFor share this port. Tests that start
        /// no server make the generator's request to this address fail, which is how the fallback
        /// path is reached.
        /// </summary>
        private readonly EnvironmentProvider _environment = new EnvironmentProvider { PaymentServerUri = new Uri("http://127.0.0.1:" + EnvironmentProvider.FreePort() + "/") };

        /// <summary>
        /// Defaults give a 9.5 EUR permanent offer with PackType.Undefined, so most callers only
        /// vary the product.
        /// </summary>
        private static PaymentInfo PaymentOf(Products product, decimal price = 9.5m, Currency currency = Currency.EUR)
        {
            return new PaymentInfo(Session, new Offer(price, product, PackType.Undefined, OfferType.Permanent, currency));
        }

        /// <summary>
        /// The server lives only for the using block and is disposed after the link returns, so
        /// each call starts a new one. The "de-DE" locale surfaces as lc=de-DE in the link.
        /// </summary>
        private string PayPalLinkFor(IOffer offer)
        {
            using (new PaymentServer.PaymentServer(_environment.PaymentServerUri.Port))
            {
                return new PayPalLinkGenerator(_environment, _analytics, new HttpClient(), "de-DE", _prices).GenerateLinkFor(new PaymentInfo(Session, offer));
            }
        }

        [Fact]
        public void PayPalLinkComesFromThePaymentServer()
        {
            // Last() of the web pack offers is the 29.95 lifetime WebPackUnlimited offer, as
            // OffersTests pins down.
            var lifetime = new PackOffersFactory(_prices).GetWebPackOffers(_prices).Last();

            var link = PayPalLinkFor(lifetime);

            // A fresh Prices yields currency_code=USD, and amount matches the offer's TotalPrice
            // with discount_amount=0. The empty analytics log shows that a successful request
            // records no event.
            Assert.Equal("https://www.paypal.com/cgi-bin/webscr?cmd=_xclick&amount=29.95&discount_amount=0&item_number=dravotovideoconverterwebpackunlimited&currency_code=USD&lc=de-DE&custom=" + Session, link);
            Assert.Empty(_analytics.Events);
        }

        [Fact]
        public void SubscriptionGetsTheTermsOfItsPeriod()
        {
            var offers = new PackOffersFactory(_prices).GetWebPackOffers(_prices).ToArray();

            // Indexes 0 and 1 are the one-week and one-month subscriptions, in the order
            // OffersTests fixes.
            var week = PayPalLinkFor(offers[0]);
            var month = PayPalLinkFor(offers[1]);

            // Subscriptions switch to cmd=_xclick-subscriptions. The first period a1 charges the
            // offer's TotalPrice (0.95 for p1=1 t1=W), and a3 then repeats the RegularPrice (4.95
            // every p3=1 t3=W).
            Assert.StartsWith("https://www.paypal.com/cgi-bin/webscr?cmd=_xclick-subscriptions&a1=0.95&p1=1&t1=W&a3=4.95&p3=1&t3=W&src=1&item_number=dravoto-web-pack-1-week-sub-promotion&", week);
            // The monthly offer maps the same way: 1.95 for the first month, then 9.95 per month.
            Assert.Contains("a1=1.95&p1=1&t1=M&a3=9.95&", month);
            Assert.Contains("item_number=dravoto-web-pack-1-month-secondposition-sub-promotion&", month);
        }

        [Fact]
        public void ExitOffersGetTheDiscountAmount()
        {
            // Unlike the lifetime link's discount_amount=0, the exit offer carries
            // discount_amount=10.
            Assert.Contains("discount_amount=10&item_number=dravoto-mega-pack-lifetime-exit-offer&", PayPalLinkFor(new PackOffersFactory(_prices).GetPackThroughExitOffer(_prices)));
        }

        [Fact]
        public void PayPalLinkFallsBackToTheDefaultLinkWhenTheServerIsDown()
        {
            // The last argument is the fallback link. No PaymentServer runs here, so the request
            // fails and the generator appends &custom= and the session to the fallback.
            var generator = new PayPalLinkGenerator(_environment, _analytics, new HttpClient(), "en-US", _prices, "https://pay.example/checkout?item=1");

            var link = generator.GenerateLinkFor(PaymentOf(Products.SuperSalePack));

            Assert.Equal("https://pay.example/checkout?item=1&custom=" + Session, link);
            // Exactly one PayPalLinkRequestFailedEvent is logged, carrying the PayPal id of the
            // requested product.
            var failure = Assert.IsType<PayPalLinkRequestFailedEvent>(Assert.Single(_analytics.Events));
            Assert.Equal("dravotosupersale", failure.ProductId);
        }

        [Fact]
        public void PayPalLinkOfAnUnsetOrUnmappedProductThrows()
        {
            var generator = new PayPalLinkGenerator(_environment, _analytics, new HttpClient(), "en-US", _prices);

            // Products.Undefined fails with InvalidOperationException, while FvcShortPeriod, which
            // the PayPal generator has no id for, fails with ArgumentOutOfRangeException.
            Assert.Throws<InvalidOperationException>(() => generator.GenerateLinkFor(PaymentOf(Products.Undefined)));
            Assert.Throws<ArgumentOutOfRangeException>(() => generator.GenerateLinkFor(PaymentOf(Products.FvcShortPeriod)));
        }

        [Fact]
        public void StoreCheckoutLinksGoToTheLiveAndTestStores()
        {
            var live = new FacFastSpringLinkGenerator().GenerateLinkFor(PaymentOf(Products.FacUnlimitedPeriod));
            var test = new FacFastspringWithPaypalLinkGenerator().GenerateLinkFor(PaymentOf(Products.FacYearPeriod, 19.99m, Currency.GBP));

            // The live generator puts the product id in the path of the instant checkout address.
            // The test-store generator adds it to the cart as action=add&product=. Both repeat the
            // session as referrer and session, and print the price as given (9.5, 19.99) with its
            // currency.
            Assert.Equal(FastSpringPayment.LiveStoreInstantCheckoutAddress + "dravotoaudioconverterinfinitepackunlimited?price=9.5&currency=EUR&referrer=" + Session + "&session=" + Session, live);
            Assert.Equal(FastSpringPayment.TestStoreCartAddress + "?action=add&product=dravotoaudioconverterinfinitepack1yearppt&price=19.99&currency=GBP&referrer=" + Session + "&session=" + Session, test);
        }

        [Fact]
        public void StoreCheckoutOfAnUnknownOrUnmappedProductThrows()
        {
            Assert.Throws<InvalidOperationException>(() => new FacFastSpringLinkGenerator().GenerateLinkFor(PaymentOf(Products.Unknown)));
            // Each store generator maps only its own products, so WebPackUnlimited has no id
            // there.
            Assert.Throws<ArgumentOutOfRangeException>(() => new FacFastspringWithPaypalLinkGenerator().GenerateLinkFor(PaymentOf(Products.WebPackUnlimited)));
        }

        [Fact]
        public void ContextualCommerceLinkCarriesTheCanonicalIdAndCountry()
        {
            // The country given here becomes country=DE, and links are built as the provider's
            // base URI plus product/ and the canonical id.
            var generator = new FvcFastSpringLinkGenerator("DE", _analytics, new DefaultUriProvider(new Uri("https://store.example/popup/")));
            var offer = new PackOffersFactoryWithTrial(_prices).GetWebPackOffers(_prices).First();

            var link = generator.GenerateLinkFor(new PaymentInfo(Session, offer));

            // The price 0.95 is the TotalPrice of the first trial factory offer, FvcShortPeriod.
            Assert.Equal("https://store.example/popup/product/fvc-web-pack-short-period?price=0.95&country=DE&session=" + Session, link);
            // The generator logs the session Guid itself as its single analytics entry.
            Assert.Equal(Session, Assert.Single(_analytics.Events));
        }

        [Fact]
        public void GoldAndMegaEverywhereSubscriptionsAreSoldWithPromotion()
        {
            // A null analytics log is accepted. A base URI without a trailing slash still yields
            // links containing /product/.
            var generator = new FvcFastSpringLinkGenerator("US", null, new DefaultUriProvider(new Uri("https://store.example")));

            // Gold and Mega Everywhere subscriptions get the -promotion id suffix, while the
            // unlimited Mega pack keeps its plain id.
            Assert.Contains("/product/fvc-gold-pack-short-period-promotion?", generator.GenerateLinkFor(PaymentOf(Products.FvcShortPeriodGold)));
            Assert.Contains("/product/fvc-mega-pack-everywhere-long-period-promotion?", generator.GenerateLinkFor(PaymentOf(Products.FvcLongPeriodMegaEverywhere)));
            Assert.Contains("/product/fvc-mega-pack-unlimited?", generator.GenerateLinkFor(PaymentOf(Products.FvcUnlimitedPeriodMega)));
        }

        [Fact]
        public void CanonicalIdOfAnUnknownOrUnmappedProductThrows()
        {
            // Canonical id lookup throws InvalidOperationException for Unknown and
            // ArgumentOutOfRangeException for an unmapped product, like the generators built on
            // it.
            Assert.Throws<InvalidOperationException>(() => OfferNameToCanonicalProductIdMapping.GetCanonicalProductId(Products.Unknown));
            Assert.Throws<ArgumentOutOfRangeException>(() => OfferNameToCanonicalProductIdMapping.GetCanonicalProductId(Products.Fac1YearSubscription));
        }

        [Fact]
        public void PremiumSubscriptionIdsFollowTheAdvancedCrossSaleGroup()
        {
            // The generator reads _environment when each link is built, so changing
            // IsTestEnvironment later affects the following links.
            var generator = new FvdFastSpringContextualCommerceLinkGenerator("FR", _analytics, _environment);
            var offers = new FvdPackOffersFactory(_prices).GetPremiumPackOffers(_prices).ToArray();

            // SplitTests is a static registry. The group registered when GenerateLinkFor runs
            // decides the id: Disabled gives the plain subscription id, Enabled the
            // -with-promotion id.
            SplitTests.Add(new AdvancedCrossSaleSplitTest(), AdvancedCrossSaleSplitTest.Groups.Disabled);
            var plain = generator.GenerateLinkFor(new PaymentInfo(Session, offers[0]));
            SplitTests.Add(new AdvancedCrossSaleSplitTest(), AdvancedCrossSaleSplitTest.Groups.Enabled);
            var promotion = generator.GenerateLinkFor(new PaymentInfo(Session, offers[1]));
            // With the test environment switched on, links move from LiveStoreAddress to
            // TestStoreAddress. The lifetime offer then uses its full product id rather than an
            // fvd- canonical name.
            _environment.IsTestEnvironment = true;
            var lifetime = generator.GenerateLinkFor(new PaymentInfo(Session, offers[2]));

            Assert.Equal(DirectContextualCommerceUriProvider.LiveStoreAddress + "/product/fvd-premium-pack-subscription-1-month?price=4.95&country=FR&session=" + Session, plain);
            Assert.StartsWith(DirectContextualCommerceUriProvider.LiveStoreAddress + "/product/fvd-premium-pack-subscription-6-months-with-promotion?", promotion);
            Assert.StartsWith(DirectContextualCommerceUriProvider.TestStoreAddress + "/product/dravotovideodownloaderpremiumpackunlimited?", lifetime);
            // The same two failure cases hold for this generator: InvalidOperationException for
            // Unknown and ArgumentOutOfRangeException for FvcShortPeriod.
            Assert.Throws<InvalidOperationException>(() => generator.GenerateLinkFor(PaymentOf(Products.Unknown)));
            Assert.Throws<ArgumentOutOfRangeException>(() => generator.GenerateLinkFor(PaymentOf(Products.FvcShortPeriod)));
        }
    }
}
