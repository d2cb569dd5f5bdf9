/*
 * Empty event arguments for a pay button click, carrying no data.
 */
using System;

namespace Monetization.ViewModels
{
    public class PayButtonClickedEventArgs : EventArgs
    {
    }
}
