/*
 * Shared contract for offer views: PayPal, card and already-have-key commands, each paired with an
 * event, plus a settable busy flag, a button-count variant and the button texts.
 */
using System;
using System.Windows.Input;
using Monetization.Model;
using Monetization.Payments;

namespace Monetization.ViewModels
{
    public interface IOfferViewModelBase : IViewModelWithVisibility
    {
        ICommand PayPalCommand { get; }
        ICommand PayWithCardCommand { get; }
        ICommand AlreadyHaveKeyCommand { get; }

        /// <summary>
        /// The two payment events carry the offer the user chose, while the already-have-key event
        /// carries no argument.
        /// </summary>
        event Action<IOffer> OnPayPalButtonClicked;
        event Action<IOffer> OnPayWithCardButtonClicked;
        event Action OnAlreadyHaveKeyButtonClicked;

        bool IsBusy { get; set; }
        PaymentButtonCountsVariants PaymentButtonCountsVariant { get; }
        string PayPalButtonText { get; }
        string PayWithCardButtonText { get; }
    }
}
