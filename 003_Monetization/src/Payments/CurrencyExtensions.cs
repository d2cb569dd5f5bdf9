/*
 * Maps each Currency to the text used for it at checkout and on screen. Both methods switch over
 * the same three members and throw ArgumentOutOfRangeException for any other value, such as
 * (Currency)3 cast from an int, so a new Currency member needs a case in each.
 */
using System;

namespace Monetization.Payments
{
    public static class CurrencyExtensions
    {
        /// <summary>
        /// The ISO 4217 code sent to checkout, e.g. "USD".
        /// </summary>
        public static string ToCurrencyCode(this Currency currency)
        {
            switch (currency)
            {
                // default(Currency) is USD, so an unset currency gives "USD" here and "$" below.
                case Currency.USD:
                    return "USD";
                case Currency.EUR:
                    return "EUR";
                case Currency.GBP:
                    return "GBP";
                default:
                    throw new ArgumentOutOfRangeException(nameof(currency), currency, null);
            }
        }

        /// <summary>
        /// The sign shown next to a price, e.g. "$".
        /// </summary>
        public static string ToCurrencySign(this Currency currency)
        {
            switch (currency)
            {
                case Currency.USD:
                    return "$";
                case Currency.EUR:
                    return "€";
                case Currency.GBP:
                    return "£";
                default:
                    throw new ArgumentOutOfRangeException(nameof(currency), currency, null);
            }
        }
    }
}
