// A plain stand-in for the vendor's payment server, a billing service that can't be had here. It
// listens on 127.0.0.1 and answers each PayPal link request of ServerSuppliedPayPalPayment with a
// PayPal checkout link built from the request's values: a subscription link when subscription
// terms are sent, else a single payment link. Nothing is billed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;

namespace PaymentServer
{
    public class PaymentServer : IDisposable
    {
        private const string PayPalCheckoutAddress = "https://www.paypal.com/cgi-bin/webscr";

        private readonly HttpListener _listener = new HttpListener();

        public PaymentServer(int port)
        {
            _listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            _listener.Start();
            Task.Run(ServeAsync);
        }

        public void Dispose()
        {
            _listener.Close();
        }

        private async Task ServeAsync()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await _listener.GetContextAsync();
                }
                catch (Exception) when (!_listener.IsListening)
                {
                    return;
                }
                Answer(context);
            }
        }

        private static void Answer(HttpListenerContext context)
        {
            string body;
            using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
            {
                body = reader.ReadToEnd();
            }
            var values = ParseForm(body);
            if (context.Request.HttpMethod != "POST" || context.Request.Url.AbsolutePath != "/paypal/link" || !values.ContainsKey("product"))
            {
                context.Response.StatusCode = 404;
                context.Response.Close();
                return;
            }

            var bytes = Encoding.UTF8.GetBytes(BuildLink(values));
            context.Response.ContentType = "text/plain";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        public static string BuildLink(IDictionary<string, string> values)
        {
            var link = new StringBuilder(PayPalCheckoutAddress);
            if (values.ContainsKey("first_price"))
            {
                link.Append("?cmd=_xclick-subscriptions");
                Append(link, "a1", values["first_price"]);
                Append(link, "p1", values["first_period_length"]);
                Append(link, "t1", values["first_period_unit"]);
                Append(link, "a3", values["after_price"]);
                Append(link, "p3", values["first_period_length"]);
                Append(link, "t3", values["first_period_unit"]);
                Append(link, "src", "1");
            }
            else
            {
                link.Append("?cmd=_xclick");
                Append(link, "amount", values["price"]);
                Append(link, "discount_amount", values.TryGetValue("discount", out var discount) ? discount : "0");
            }
            Append(link, "item_number", values["product"]);
            Append(link, "currency_code", values.TryGetValue("currency", out var currency) ? currency : "USD");
            Append(link, "lc", values.TryGetValue("culture", out var culture) ? culture : "en-US");
            Append(link, "custom", values.TryGetValue("session", out var session) ? session : "");
            return link.ToString();
        }

        private static void Append(StringBuilder link, string name, string value)
        {
            link.Append('&').Append(name).Append('=').Append(Uri.EscapeDataString(value));
        }

        private static Dictionary<string, string> ParseForm(string body)
        {
            var values = new Dictionary<string, string>();
            foreach (var pair in body.Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                var parts = pair.Split('=', 2);
                values[WebUtility.UrlDecode(parts[0])] = parts.Length > 1 ? WebUtility.UrlDecode(parts[1]) : "";
            }
            return values;
        }
    }
}
