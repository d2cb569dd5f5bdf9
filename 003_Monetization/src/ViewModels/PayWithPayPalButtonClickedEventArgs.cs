/*
 * Empty event arguments for a pay-with-PayPal button click, with no payload.
 */
using System;

namespace Monetization.ViewModels
{
    public class PayWithPayPalButtonClickedEventArgs : EventArgs
    {
    }
}
