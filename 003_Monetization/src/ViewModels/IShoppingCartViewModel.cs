/*
 * Contract for a checkout cart view offering Stripe and PayPal payment, with commands for closing,
 * focus and terms, and events for each payment stage.
 */
using System;
using System.Windows.Input;
using Monetization.Packs;
using Monetization.ViewModels;

namespace Monetization.ViewModels
{
	public interface IShoppingCartViewModel
	{
		/// <summary>
		/// Write-only, so the owner can check the PayPal option but cannot read it back through
		/// this interface.
		/// </summary>
		bool PayPalPaymentOptionButtonChecked { set; }

		ICommand CloseCommand { get; }
		ICommand ClosePopupCommand { get; }
		ICommand PayWithStripeCommand { get; }
		ICommand PayWithPayPalCommand { get; }
		ICommand InputFieldGotFocusCommand { get; }
		ICommand TermsOfUseClickCommand { get; }

        event EventHandler<PayButtonClickedEventArgs> OnPayButtonClicked;
        event EventHandler<PayWithPayPalButtonClickedEventArgs> OnPayWithPayPalButtonClicked;
        event Action ClosePressed;
        /// <summary>
        /// A card pre-check failure and a general payment failure are reported through separate
        /// events.
        /// </summary>
        event Action CardPreCheckFail;
        event EventHandler<SuccessfulPaymentEventArgs> PaymentProcessSuccessful;
        event EventHandler<PayPalOpenedEventArgs> PayPalTabOpened;
        event Action PayPalTabClosed;
        event Action PaymentProcessFail;
    }
}
