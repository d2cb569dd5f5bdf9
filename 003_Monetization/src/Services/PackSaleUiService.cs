/*
 * InitializeViewModels builds the pack window through the factory and binds its offer, discount
 * offer and key entry screens to one result handler, so it must be called before anything else.
 * Each show method opens the window through the base class when it is closed, then switches the
 * window to the requested screen. Closing the window and ending the success dialog both reach the
 * close handler stored here.
 */
using Common.DravotoDialogs;
using Common.Services;
using Monetization.ResultHandlers;
using Monetization.ViewModels;

namespace Monetization.Services
{
    /// <summary>
    /// Shows the pack window and switches it between its offer, discount offer and key entry
    /// screens.
    /// </summary>
    public class PackSaleUiService : PackWindowUiService, IPackSaleUiService, IPackSaleUiServiceSpy
    {
        private readonly PackViewModelsFactory _viewModelsFactory;

        public PackSaleUiService(PackViewModelsFactory viewModelsFactory, INavigator navigator, INotifyDialogShower dialogShower)
            : base(navigator, dialogShower)
        {
            _viewModelsFactory = viewModelsFactory;
        }

        public IPackStateViewModel PackStateViewModel { get; private set; }
        /// <summary>
        /// The object handed to the navigator is the pack state view model itself.
        /// </summary>
        protected override object Window => PackStateViewModel;
        protected override IEnterKeyViewModel EnterKeyViewModel => PackStateViewModel.EnterKeyViewModel;

        public void InitializeViewModels<TResultHandler>(TResultHandler resultHandler, ICloseHandler closeHandler)
            where TResultHandler : IOfferResultHandler, IEnterKeyResultHandler
        {
            CloseHandler = closeHandler;
            PackStateViewModel = _viewModelsFactory.CreatePackStateViewModel();
            PackStateViewModel.OfferViewModel.BindTo(resultHandler);
            PackStateViewModel.DiscountOfferViewModel.BindTo(resultHandler);
            PackStateViewModel.EnterKeyViewModel.BindTo(resultHandler);
            PackStateViewModel.CloseClicked += HandleWindowClose;
        }

        public void ShowOffer()
        {
            Show(PackStateViewModel.OfferViewModel);
        }

        public void ShowDiscountOffer()
        {
            Show(PackStateViewModel.DiscountOfferViewModel);
        }

        public override void ShowEnterKey()
        {
            Show(EnterKeyViewModel);
            // Show does not touch the field, so it is enabled here; ShowEnterKeyInstalled disables
            // it again right after this call.
            EnterKeyViewModel.IsEnterKeyFieldDisabled = false;
        }

        public override void ShowSuccessDialog()
        {
            PackStateViewModel.IsCloseButtonVisible = _viewModelsFactory.ShouldShowOfferCrossOnSuccess;
            base.ShowSuccessDialog();
        }

        private void Show(IViewModelWithVisibility viewModel)
        {
            // The close button is made visible only when the window opens now; switching screens
            // in an open window keeps whatever visibility ShowSuccessDialog last set.
            if (OpenWindow())
            {
                PackStateViewModel.IsCloseButtonVisible = true;
            }
            PackStateViewModel.SwitchTo(viewModel);
        }
    }
}
