/*
 * Builds a FastSpring checkout link for one product and adds the payment session id when the link
 * is asked for. The live factory puts the product in the instant-checkout path, and the test
 * factory adds it to the cart through an add action in the query. Both factories then append
 * price, currency, referrer and an optional coupon. GenerateLink uses whichever session id was set
 * last.
 */
using System;
using System.Globalization;

namespace DravotoCommon.Payment
{
    /// <summary>
    /// A store checkout of one product: the live store's one-step (instant) checkout, or adding
    /// the product to the test store's cart.
    /// </summary>
    public class FastSpringPayment
    {
        public const string LiveStoreInstantCheckoutAddress = "https://sites.fastspring.com/dravoto/instant/";
        public const string TestStoreCartAddress = "https://sites.fastspring.com/dravoto/test/cart";

        private readonly string _link;
        private Guid _paymentSessionGuid;

        private FastSpringPayment(string link)
        {
            _link = link;
        }

        public static FastSpringPayment CreateOneStepPayment(string productId, string coupon, decimal price, string referrer, string currencyCode)
        {
            // Example: product "pack", price 4.95, currency "USD", referrer "app" and no coupon
            // give …/instant/pack?price=4.95&currency=USD&referrer=app.
            return new FastSpringPayment(LiveStoreInstantCheckoutAddress + Uri.EscapeDataString(productId)
                                         + "?" + GetParameters(coupon, price, referrer, currencyCode));
        }

        public static FastSpringPayment CreateTwoStepTestStorePayment(string productId, string coupon, decimal price, string referrer, string currencyCode)
        {
            return new FastSpringPayment(TestStoreCartAddress + "?action=add&product=" + Uri.EscapeDataString(productId)
                                         + "&" + GetParameters(coupon, price, referrer, currencyCode));
        }

        public void SetPaymentSessionGuid(Guid paymentSessionGuid)
        {
            _paymentSessionGuid = paymentSessionGuid;
        }

        public string GenerateLink()
        {
            // Both factories leave a query in _link, so the session is joined with '&', not '?'.
            return _link + "&session=" + Uri.EscapeDataString(_paymentSessionGuid.ToString());
        }

        private static string GetParameters(string coupon, decimal price, string referrer, string currencyCode)
        {
            // The invariant culture keeps a dot as the decimal point, so 4.95 never becomes 4,95
            // under a comma culture. Uri.EscapeDataString throws on null, so currencyCode and
            // referrer must not be null.
            var parameters = "price=" + Uri.EscapeDataString(price.ToString(CultureInfo.InvariantCulture))
                             + "&currency=" + Uri.EscapeDataString(currencyCode)
                             + "&referrer=" + Uri.EscapeDataString(referrer);
            // A null coupon leaves the parameter out, while an empty one still adds "&coupon=".
            return coupon == null ? parameters : parameters + "&coupon=" + Uri.EscapeDataString(coupon);
        }
    }
}
