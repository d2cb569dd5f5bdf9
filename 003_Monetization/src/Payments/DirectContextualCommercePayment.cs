using System;
using System.Globalization;
using Monetization.Payments.DefaultPaymentUriProviders;

namespace Monetization.Payments
{
    /// <summary>
    /// A contextual-commerce checkout of one product at the store address its uri provider gives.
    /// </summary>
    public class DirectContextualCommercePayment
    {
        private readonly IWebPaymentAnalyticsSender _webPaymentAnalyticsSender;
        private readonly decimal _price;
        private readonly IUriProvider _uriProvider;
        private readonly string _productId;
        private readonly string _country;
        private Guid _paymentSessionGuid;

        public DirectContextualCommercePayment(IWebPaymentAnalyticsSender webPaymentAnalyticsSender, decimal price, IUriProvider uriProvider, string productId, string country)
        {
            _webPaymentAnalyticsSender = webPaymentAnalyticsSender;
            _price = price;
            _uriProvider = uriProvider;
            _productId = productId;
            _country = country;
        }

        public void SetPaymentSessionGuid(Guid paymentSessionGuid)
        {
            _paymentSessionGuid = paymentSessionGuid;
        }

        /// <summary>
        /// Hands the session guid to the analytics sender, when there is one, before the link is
        /// returned.
        /// </summary>
        public string GenerateLink()
        {
            _webPaymentAnalyticsSender?.Send(_paymentSessionGuid);
            return _uriProvider.GetUri().AbsoluteUri.TrimEnd('/')
                   + "/product/" + Uri.EscapeDataString(_productId)
                   + "?price=" + Uri.EscapeDataString(_price.ToString(CultureInfo.InvariantCulture))
                   + "&country=" + Uri.EscapeDataString(_country)
                   + "&session=" + Uri.EscapeDataString(_paymentSessionGuid.ToString());
        }
    }
}
