using System;
using Common.DravotoDialogs;
using Common.Services;
using Common.Tools;
using Monetization.ResultHandlers;
using Monetization.ViewModels;

namespace Monetization.Services.SuperSale
{
    /// <summary>
    /// Shows the super sale window and its key entry screen, as PackSaleUiService does for the
    /// pack window.
    /// </summary>
    public class FvcSuperSalePackUiService : IFvcSuperSalePackUiService, ISuperSalePackUiServiceSpy
    {
        private readonly SuperSalePackViewModelsFactory _viewModelsFactory;
        private readonly INavigator _navigator;
        private readonly INotifyDialogShower _dialogShower;
        private ICloseHandler _closeHandler;
        private bool _isWindowOpen;

        public FvcSuperSalePackUiService(SuperSalePackViewModelsFactory viewModelsFactory, INavigator navigator, INotifyDialogShower dialogShower)
        {
            _viewModelsFactory = viewModelsFactory;
            _navigator = navigator;
            _dialogShower = dialogShower;
        }

        public ISuperSalePackStateViewModel PackStateViewModel { get; private set; }

        public void InitializeViewModels<TResultHandler>(TResultHandler resultHandler, ICloseHandler closeHandler)
            where TResultHandler : IOfferResultHandler, IEnterKeyResultHandler
        {
            _closeHandler = closeHandler;
            PackStateViewModel = _viewModelsFactory.CreatePackStateViewModel();
            PackStateViewModel.OfferViewModel.BindTo(resultHandler);
            PackStateViewModel.EnterKeyViewModel.BindTo(resultHandler);
            PackStateViewModel.OnCloseClicked += () =>
            {
                CloseEnterKey();
                _closeHandler.HandleClose();
            };
        }

        public void ShowEnterKey()
        {
            if (!_isWindowOpen)
            {
                _isWindowOpen = true;
                _navigator.Open(PackStateViewModel);
            }
            PackStateViewModel.SwitchTo(PackStateViewModel.EnterKeyViewModel);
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
            if (_isWindowOpen)
            {
                _isWindowOpen = false;
                _navigator.Close(PackStateViewModel);
            }
        }

        /// <summary>
        /// Returns once the user has closed the dialog, and hands that close to the wizard.
        /// </summary>
        public void ShowSuccessDialog()
        {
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
    }
}
