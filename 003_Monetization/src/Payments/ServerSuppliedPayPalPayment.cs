/*
 * Gets a PayPal checkout link for one product by posting a form to the payment server and using
 * the trimmed body of a success answer as the link. The form carries the product, price, culture,
 * currency, session id and discount, plus the coupon and the advanced subscription terms when they
 * are non-null. SetPaymentSessionGuid has to run before GenerateLink, because both the request and
 * the fallback link read the session id it stores.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net.Http;
using System.Threading.Tasks;
using Analytics;
using Analytics.Events;
using Common.Tools;
using Monetization.Payments.DefaultPaymentUriProviders;

namespace Monetization.Payments
{
    /// <summary>
    /// A PayPal checkout whose link the vendor's payment server makes. When the server can't be
    /// reached or answers with an error, the failure goes to analytics and the default link is
    /// used.
    /// </summary>
    public class ServerSuppliedPayPalPayment
    {
        public const string LinkRequestPath = "paypal/link";

        private readonly string _productId;
        private readonly decimal _price;
        private readonly string _applicationCulture;
        private readonly string _coupon;
        private readonly IEnvironmentProvider _environmentProvider;
        private readonly IAnalytics _analytics;
        private readonly HttpClient _httpClient;
        private readonly string _currencyCode;
        private readonly IUriProvider _defaultUriProvider;
        private readonly PayPalAdvancedSubscriptionModel _advancedSubscription;
        private readonly double _discountAmount;
        /// <summary>
        /// The only mutable field; it is set through SetPaymentSessionGuid and read by both the
        /// request and the fallback link.
        /// </summary>
        private Guid _paymentSessionGuid;

        public ServerSuppliedPayPalPayment(string productId, decimal price, string applicationCulture, string coupon, IEnvironmentProvider environmentProvider, IAnalytics analytics, HttpClient httpClient, string currencyCode, IUriProvider defaultUriProvider, PayPalAdvancedSubscriptionModel advancedSubscription, double discountAmount)
        {
            _productId = productId;
            _price = price;
            _applicationCulture = applicationCulture;
            _coupon = coupon;
            _environmentProvider = environmentProvider;
            _analytics = analytics;
            _httpClient = httpClient;
            _currencyCode = currencyCode;
            _defaultUriProvider = defaultUriProvider;
            _advancedSubscription = advancedSubscription;
            _discountAmount = discountAmount;
        }

        public void SetPaymentSessionGuid(Guid paymentSessionGuid)
        {
            _paymentSessionGuid = paymentSessionGuid;
        }

        public string GenerateLink()
        {
            string failure;
            // GetAwaiter().GetResult() rethrows the task's own exception rather than an
            // AggregateException, so the catch clauses below see HttpRequestException and
            // TaskCanceledException directly; any other exception leaves GenerateLink with no
            // fallback link.
            try
            {
                // Run on the thread pool, so a caller on the UI thread can wait without a deadlock.
                var answer = Task.Run(() => RequestLinkAsync()).GetAwaiter().GetResult();
                if (answer.IsSuccessStatusCode)
                {
                    // The body is read in the same blocking way, and Trim drops surrounding
                    // whitespace such as a trailing newline.
                    return Task.Run(() => answer.Content.ReadAsStringAsync()).GetAwaiter().GetResult().Trim();
                }
                // A 500 answer gives the failure text "The payment server answered 500".
                failure = "The payment server answered " + (int)answer.StatusCode;
            }
            catch (HttpRequestException e)
            {
                failure = e.Message;
            }
            catch (TaskCanceledException e)
            {
                // HttpClient throws this when its timeout elapses, so a slow server also ends in
                // the default link.
                failure = e.Message;
            }

            _analytics.HandleEvent(new PayPalLinkRequestFailedEvent(_productId, failure));
            var defaultUri = _defaultUriProvider.GetUri();
            // A default URI without a query gets ?custom= and the escaped session id, while one
            // that already has a query such as ?a=1 gets &custom= instead.
            return defaultUri.AbsoluteUri + (string.IsNullOrEmpty(defaultUri.Query) ? "?" : "&") + "custom=" + Uri.EscapeDataString(_paymentSessionGuid.ToString());
        }

        private Task<HttpResponseMessage> RequestLinkAsync()
        {
            // Numbers use the invariant culture, so a price of 9.99 is sent as 9.99 and not 9,99,
            // whatever the machine's culture.
            var values = new Dictionary<string, string>
            {
                { "product", _productId },
                { "price", _price.ToString(CultureInfo.InvariantCulture) },
                { "culture", _applicationCulture },
                { "currency", _currencyCode },
                { "session", _paymentSessionGuid.ToString() },
                { "discount", _discountAmount.ToString(CultureInfo.InvariantCulture) }
            };
            if (_coupon != null)
            {
                values.Add("coupon", _coupon);
            }
            // The four first_ and after_ keys are sent only when advanced subscription terms were
            // given; otherwise the server gets just the plain price.
            if (_advancedSubscription != null)
            {
                values.Add("first_price", _advancedSubscription.FirstPaymentPrice.ToString(CultureInfo.InvariantCulture));
                values.Add("first_period_length", _advancedSubscription.FirstPeriodLength.ToString(CultureInfo.InvariantCulture));
                values.Add("first_period_unit", _advancedSubscription.FirstPeriodTimeUnit);
                values.Add("after_price", _advancedSubscription.AfterPaymentPrice.ToString(CultureInfo.InvariantCulture));
            }

            // The path resolves against PaymentServerUri as a relative URI: a base path ending in
            // /api/ gives /api/paypal/link, while one ending in /api gives /paypal/link.
            return _httpClient.PostAsync(new Uri(_environmentProvider.PaymentServerUri, LinkRequestPath), new FormUrlEncodedContent(values));
        }
    }
}
