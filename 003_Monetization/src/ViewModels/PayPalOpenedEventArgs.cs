/*
 * Empty event arguments for PayPal being opened, carrying no data.
 */
using System;

namespace Monetization.ViewModels
{
    public class PayPalOpenedEventArgs : EventArgs
    {
    }
}
