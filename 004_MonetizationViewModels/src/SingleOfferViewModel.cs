/*
 * Shows one offer, its two payment button texts and the button variant. Its three commands become
 * events, and the two pay events carry that offer. Pay sets IsBusy, and only IsVisible = false or
 * a direct set clears it, so the owner decides when the busy state ends.
 */
using System;
using System.Windows.Input;
using Common.Commands;
using Monetization.Model;
using Monetization.Payments;
using Monetization.Services.TextProviders;

namespace Monetization.ViewModels
{
    /// <summary>
    /// View model for a screen that sells one offer. A pay click sets IsBusy before its event, and
    /// hiding the screen clears it.
    /// </summary>
    public class SingleOfferViewModel : ViewModelBase, ISingleOfferViewModel
    {
        private bool _isVisible;
        private bool _isBusy;

        public SingleOfferViewModel(IOffer offer, IPaymentsButtonTextProvider buttonTextProvider, PaymentButtonCountsVariants paymentButtonCountsVariant)
        {
            Offer = offer;
            // The button texts are read from the provider once, at construction.
            PayPalButtonText = buttonTextProvider.PayPalButtonText;
            PayWithCardButtonText = buttonTextProvider.PayWithCardButtonText;
            PaymentButtonCountsVariant = paymentButtonCountsVariant;
        }

        public event Action<IOffer> OnPayPalButtonClicked;
        public event Action<IOffer> OnPayWithCardButtonClicked;
        public event Action OnAlreadyHaveKeyButtonClicked;

        public IOffer Offer { get; }
        public PaymentButtonCountsVariants PaymentButtonCountsVariant { get; }
        public string PayPalButtonText { get; }
        public string PayWithCardButtonText { get; }

        public ICommand PayPalCommand
        {
            // Each get builds a new command. The event is read when the command runs, so handlers
            // subscribed later are still reached.
            get { return new DelegateCommand(() => Pay(OnPayPalButtonClicked)); }
        }
        public ICommand PayWithCardCommand
        {
            get { return new DelegateCommand(() => Pay(OnPayWithCardButtonClicked)); }
        }
        public ICommand AlreadyHaveKeyCommand
        {
            get { return new DelegateCommand(() => OnAlreadyHaveKeyButtonClicked?.Invoke()); }
        }

        public bool IsVisible
        {
            get { return _isVisible; }
            set
            {
                _isVisible = value;
                if (!_isVisible)
                {
                    // IsBusy is reset before IsVisible is reported, so a hidden screen never stays
                    // busy.
                    IsBusy = false;
                }
                OnPropertyChanged("IsVisible");
            }
        }

        public bool IsBusy
        {
            get { return _isBusy; }
            set
            {
                _isBusy = value;
                OnPropertyChanged("IsBusy");
            }
        }

        private void Pay(Action<IOffer> payButtonClicked)
        {
            // IsBusy becomes true even when no handler is subscribed to the event.
            IsBusy = true;
            payButtonClicked?.Invoke(Offer);
        }
    }
}
