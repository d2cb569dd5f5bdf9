/*
 * Empty event arguments for a successful payment, carrying no data.
 */
using System;

namespace Monetization.ViewModels
{
    public class SuccessfulPaymentEventArgs : EventArgs
    {
    }
}
