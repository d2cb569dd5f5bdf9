using System;
using Common.DravotoDialogs;
using Common.Services;
using Common.Tools;
using Monetization.ResultHandlers;
using Monetization.ViewModels;

namespace Monetization.Services
{
    /// <summary>
    /// Shows the pack window and switches it between its offer, discount offer and key entry
    /// screens. The window opens through the navigator when a screen is shown while it is closed.
    /// Closing the window hands the close to the wizard, which may show the next screen.
    /// </summary>
    public class PackSaleUiService : IPackSaleUiService, IPackSaleUiServiceSpy
    {
        private readonly PackViewModelsFactory _viewModelsFactory;
        private readonly INavigator _navigator;
        private readonly INotifyDialogShower _dialogShower;
        private ICloseHandler _closeHandler;
        private bool _isWindowOpen;

        public PackSaleUiService(PackViewModelsFactory viewModelsFactory, INavigator navigator, INotifyDialogShower dialogShower)
        {
            _viewModelsFactory = viewModelsFactory;
            _navigator = navigator;
            _dialogShower = dialogShower;
        }

        public IPackStateViewModel PackStateViewModel { get; private set; }

        public void InitializeViewModels<TResultHandler>(TResultHandler resultHandler, ICloseHandler closeHandler)
            where TResultHandler : IOfferResultHandler, IEnterKeyResultHandler
        {
            _closeHandler = closeHandler;
            PackStateViewModel = _viewModelsFactory.CreatePackStateViewModel();
            PackStateViewModel.OfferViewModel.BindTo(resultHandler);
            PackStateViewModel.DiscountOfferViewModel.BindTo(resultHandler);
            PackStateViewModel.EnterKeyViewModel.BindTo(resultHandler);
            PackStateViewModel.CloseClicked += () =>
            {
                CloseWindow();
                _closeHandler.HandleClose();
            };
        }

        public void ShowOffer()
        {
            Show(PackStateViewModel.OfferViewModel);
        }

        public void ShowDiscountOffer()
        {
            Show(PackStateViewModel.DiscountOfferViewModel);
        }

        public void ShowEnterKey()
        {
            Show(PackStateViewModel.EnterKeyViewModel);
            PackStateViewModel.EnterKeyViewModel.IsEnterKeyFieldDisabled = false;
        }

        public void ExecuteInDisabledKeyEnterContext(Action action)
        {
            PackStateViewModel.EnterKeyViewModel.ExecuteDisabled(action);
        }

        public void ApplyKeyValidationResult(KeyValidationResult keyValidationResult)
        {
            PackStateViewModel.EnterKeyViewModel.KeyValidationResult = keyValidationResult;
        }

        public void CloseEnterKey()
        {
            CloseWindow();
        }

        /// <summary>
        /// Returns once the user has closed the dialog, and hands that close to the wizard.
        /// </summary>
        public void ShowSuccessDialog()
        {
            PackStateViewModel.IsCloseButtonVisible = _viewModelsFactory.ShouldShowOfferCrossOnSuccess;
            _dialogShower.ShowSuccessDialog();
            _closeHandler.HandleClose();
        }

        /// <summary>
        /// The installed key is shown in a disabled key field.
        /// </summary>
        public void ShowEnterKeyInstalled(string key)
        {
            ShowEnterKey();
            PackStateViewModel.EnterKeyViewModel.IsEnterKeyFieldDisabled = true;
            PackStateViewModel.EnterKeyViewModel.Key = key;
        }

        private void Show(IViewModelWithVisibility viewModel)
        {
            if (!_isWindowOpen)
            {
                _isWindowOpen = true;
                PackStateViewModel.IsCloseButtonVisible = true;
                _navigator.Open(PackStateViewModel);
            }
            PackStateViewModel.SwitchTo(viewModel);
        }

        private void CloseWindow()
        {
            if (_isWindowOpen)
            {
                _isWindowOpen = false;
                _navigator.Close(PackStateViewModel);
            }
        }
    }
}
