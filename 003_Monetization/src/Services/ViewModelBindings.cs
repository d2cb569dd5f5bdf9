using Monetization.ResultHandlers;
using Monetization.ViewModels;

namespace Monetization.Services
{
    /// <summary>
    /// Wires the buttons of the purchase screens to the wizard that handles them.
    /// </summary>
    public static class ViewModelBindings
    {
        public static void BindTo(this IOfferViewModelBase offerViewModel, IOfferResultHandler resultHandler)
        {
            offerViewModel.OnPayPalButtonClicked += resultHandler.HandlePayWithPayPal;
            offerViewModel.OnPayWithCardButtonClicked += resultHandler.HandlePayWithCard;
            offerViewModel.OnAlreadyHaveKeyButtonClicked += resultHandler.HandleAlreadyHaveKey;
        }

        /// <summary>
        /// Each key typed while the key field is enabled, and the key shown when a link is
        /// clicked, go to the handler. The enter key and the accept button both accept the key.
        /// </summary>
        public static void BindTo(this IEnterKeyViewModel enterKeyViewModel, IEnterKeyResultHandler resultHandler)
        {
            enterKeyViewModel.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == "Key" && !enterKeyViewModel.IsEnterKeyFieldDisabled)
                {
                    resultHandler.HandleKeyChanged(enterKeyViewModel.Key);
                }
            };
            enterKeyViewModel.OnAcceptButtonClicked += resultHandler.HandleEnteredKeyAccept;
            enterKeyViewModel.OnEnterKeyButtonClicked += (sender, e) => resultHandler.HandleEnteredKeyAccept(enterKeyViewModel.Key);
            enterKeyViewModel.OnGetKeyLinkClicked += (sender, e) => resultHandler.HandleGetKeyLink();
            enterKeyViewModel.OnReactivateKeyClicked += (sender, e) => resultHandler.HandleReactivateKeyLink(enterKeyViewModel.Key);
            enterKeyViewModel.OnGetFreeKeyClicked += (sender, e) => resultHandler.HandleGetFreeKeyLink(enterKeyViewModel.Key);
        }
    }
}
