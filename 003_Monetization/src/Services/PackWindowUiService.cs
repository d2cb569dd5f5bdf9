using System;
using Common.DravotoDialogs;
using Common.Services;
using Common.Tools;
using Monetization.ResultHandlers;
using Monetization.ViewModels;

namespace Monetization.Services
{
    /// <summary>
    /// The part of a pack window's UI service that does not depend on its screens: the window
    /// opens through the navigator when a screen is shown while it is closed, and the key entry
    /// screen and the success dialog are handled alike for every pack.
    /// </summary>
    public abstract class PackWindowUiService
    {
        private readonly INavigator _navigator;
        private readonly INotifyDialogShower _dialogShower;
        private bool _isWindowOpen;

        protected PackWindowUiService(INavigator navigator, INotifyDialogShower dialogShower)
        {
            _navigator = navigator;
            _dialogShower = dialogShower;
        }

        protected ICloseHandler CloseHandler { get; set; }
        protected abstract object Window { get; }
        protected abstract IEnterKeyViewModel EnterKeyViewModel { get; }

        public abstract void ShowEnterKey();

        /// <summary>
        /// The key field stays disabled while the action runs.
        /// </summary>
        public void ExecuteInDisabledKeyEnterContext(Action action)
        {
            EnterKeyViewModel.IsEnterKeyFieldDisabled = true;
            try
            {
                action();
            }
            finally
            {
                EnterKeyViewModel.IsEnterKeyFieldDisabled = false;
            }
        }

        public void ApplyKeyValidationResult(KeyValidationResult keyValidationResult)
        {
            EnterKeyViewModel.KeyValidationResult = keyValidationResult;
        }

        public void CloseEnterKey()
        {
            if (_isWindowOpen)
            {
                _isWindowOpen = false;
                _navigator.Close(Window);
            }
        }

        /// <summary>
        /// Returns once the user has closed the dialog, and hands that close to the wizard.
        /// </summary>
        public virtual void ShowSuccessDialog()
        {
            _dialogShower.ShowSuccessDialog();
            CloseHandler.HandleClose();
        }

        /// <summary>
        /// The installed key is shown in a disabled key field.
        /// </summary>
        public void ShowEnterKeyInstalled(string key)
        {
            ShowEnterKey();
            EnterKeyViewModel.IsEnterKeyFieldDisabled = true;
            EnterKeyViewModel.Key = key;
        }

        /// <summary>
        /// Returns true when the window was closed and is opened now.
        /// </summary>
        protected bool OpenWindow()
        {
            if (_isWindowOpen)
            {
                return false;
            }
            _isWindowOpen = true;
            _navigator.Open(Window);
            return true;
        }

        /// <summary>
        /// A close of the window closes it and hands the close to the wizard, which may show the
        /// next screen.
        /// </summary>
        protected void HandleWindowClose()
        {
            CloseEnterKey();
            CloseHandler.HandleClose();
        }
    }
}
