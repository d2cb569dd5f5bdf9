/*
 * Holds the remaining test doubles: one price object with settable fields, a provider with
 * subscription prices only, an environment with a free-port helper, an analytics log, an executor
 * that runs at once, and fixed texts and design. The assembly attribute makes the tests in this
 * assembly run one at a time.
 */
using Monetization.Payments;
using Monetization.Payments.PriceProvidersInterfaces;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Monetization.Tests
{
    /// <summary>
    /// The caller's price providers: one object behind every price provider interface, with the
    /// prices the test sets.
    /// </summary>
    public class Prices : ISubscriptionPricesProvider, ICrossedOutSubscriptionPricesProvider, ICrossedOutTrialPricesProvider,
        ITrialPricesProvider, IAdditionalItemPriceProvider, IUnlimitedPriceProvider, IDiscountPriceProvider, IOfferCurrencyProvider
    {
        /// <summary>
        /// Defaults that a test may overwrite before it builds the flow.
        /// </summary>
        public Currency Currency = Currency.USD;
        /// <summary>
        /// Each subscription has a first price and a later price, e.g. short is 0.95 then 4.95.
        /// </summary>
        public decimal InitialShort = 0.95m, Short = 4.95m, InitialLong = 1.95m, Long = 9.95m, Unlimited = 29.95m;
        public decimal CrossedOutShort = 5.95m, CrossedOutLong = 12.95m, CrossedOutUnlimited = 49.95m;
        /// <summary>
        /// The trial has a first price of 0.5, then 19.95, with 24.95 crossed out.
        /// </summary>
        public decimal InitialTrial = 0.5m, Trial = 19.95m, CrossedOutTrial = 24.95m, AdditionalItem = 2.95m;
        public decimal DiscountPrice = 14.95m;
        public int Discount = 50;

        public Currency GetCurrency() => Currency;
        public decimal GetInitialShortPeriodPrice() => InitialShort;
        public decimal GetShortPeriodPrice() => Short;
        public decimal GetInitialLongPeriodPrice() => InitialLong;
        public decimal GetLongPeriodPrice() => Long;
        public decimal GetUnlimitedPeriodPrice() => Unlimited;
        /// <summary>
        /// Period lengths and units are fixed, so a test cannot change them through fields.
        /// </summary>
        public int GetShortPeriodLength() => 1;
        public int GetLongPeriodLength() => 1;
        public string GetShortPeriodUnit() => "W";
        public string GetLongPeriodUnit() => "M";
        public decimal GetCrossedOutShortPeriodPrice() => CrossedOutShort;
        public decimal GetCrossedOutLongPeriodPrice() => CrossedOutLong;
        public decimal GetCrossedOutUnlimitedPeriodPrice() => CrossedOutUnlimited;
        public decimal GetCrossedOutTrialPeriodPrice() => CrossedOutTrial;
        public decimal GetInitialTrialPeriodPrice() => InitialTrial;
        public decimal GetTrialPeriodPrice() => Trial;
        public decimal GetAdditionalItemPrice() => AdditionalItem;
        /// <summary>
        /// GetUnlimitedPrice and GetUnlimitedPeriodPrice both read Unlimited, so one change moves
        /// both.
        /// </summary>
        public decimal GetUnlimitedPrice() => Unlimited;
        public decimal GetDiscountPrice() => DiscountPrice;
        public int GetDiscount() => Discount;
    }

    /// <summary>
    /// A caller's provider that only gives subscription prices.
    /// </summary>
    public class SubscriptionPricesOnly : ISubscriptionPricesProvider
    {
        /// <summary>
        /// The prices are distinct whole numbers, 1 to 5, so each value in a result points to the
        /// one method that gave it.
        /// </summary>
        public decimal GetInitialShortPeriodPrice() => 1;
        public decimal GetShortPeriodPrice() => 2;
        public decimal GetInitialLongPeriodPrice() => 3;
        public decimal GetLongPeriodPrice() => 4;
        public decimal GetUnlimitedPeriodPrice() => 5;
        public int GetShortPeriodLength() => 1;
        public int GetLongPeriodLength() => 1;
        public string GetShortPeriodUnit() => "W";
        public string GetLongPeriodUnit() => "M";
    }
}

namespace Monetization.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Net;
    using System.Net.Sockets;
    using Analytics;
    using Common.Tools;

    /// <summary>
    /// Both values are settable, so a test picks the environment and the server address.
    /// </summary>
    public class EnvironmentProvider : IEnvironmentProvider
    {
        public bool IsTestEnvironment { get; set; }
        public Uri PaymentServerUri { get; set; }

        /// <summary>
        /// A loopback port that nothing listens on.
        /// </summary>
        public static int FreePort()
        {
            // Port 0 lets the system pick a free loopback port. It is read back and the listener
            // stopped, so nothing listens there and a connection to it is refused unless something
            // else binds it first.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }

    /// <summary>
    /// Keeps analytics events and sent payment session ids in one list, in call order, so a test
    /// can check how they interleave. Ids are stored as boxed Guid values.
    /// </summary>
    public class AnalyticsLog : IAnalytics, Payments.IWebPaymentAnalyticsSender
    {
        public readonly List<object> Events = new List<object>();

        /// <summary>
        /// Each event is kept as given, without copying.
        /// </summary>
        public void HandleEvent(IAnalyticsEvent analyticsEvent) => Events.Add(analyticsEvent);

        public void Send(Guid paymentSessionId) => Events.Add(paymentSessionId);
    }
}

namespace Monetization.Tests
{
    using System;
    using Common.Tools;

    /// <summary>
    /// The caller's executor: runs each action at once on the calling thread.
    /// </summary>
    public class ImmediateExecutor : IExecutor
    {
        /// <summary>
        /// Runs synchronously, so any exception reaches the code that called Execute.
        /// </summary>
        public void Execute(Action action) => action();

        public void Execute(Action<object> action, object parameter) => action(parameter);
    }
}

namespace Monetization.Tests
{
    using Monetization.Model;
    using Monetization.Services.DesignProviders;
    using Monetization.Services.TextProviders;

    /// <summary>
    /// The caller's key entry and already-have-key texts: each text is its own name.
    /// </summary>
    public class KeyTexts : IKeyValidationTextProvider, Monetization.Services.IAlreadyHaveKeyTextProvider
    {
        /// <summary>
        /// Each text is its property name without "Text", so a test can see which message was
        /// chosen.
        /// </summary>
        public string EnterKeyOrEmailText => "EnterKeyOrEmail";
        public string KeyInstructionsText => "KeyInstructions";
        public string KeyHasExpiredText => "KeyHasExpired";
        public string IllegalKeyText => "IllegalKey";
        public string HasAlreadyBeenActivatedText => "HasAlreadyBeenActivated";
        public string ThankYouText => "ThankYou";
        public string UnsuccessfulCaseHandlingInstructionsText => "UnsuccessfulCaseHandlingInstructions";
    }

    public class DefaultDesign : IOfferDesignProvider
    {
        /// <summary>
        /// Gives the default OfferDesign value.
        /// </summary>
        public OfferDesign GetOfferDesign() => default(OfferDesign);
    }
}
