/*
 * Builds an already-have-key view model in Show, subscribes the result handler's four methods to
 * its key change, accept, reactivate-link and cancel events, and opens it through the navigator.
 * The other methods act on the view model built by the latest Show, so Show has to run before any
 * of them. Close hands that same view model back to the navigator.
 */
using System;
using Common.Services;
using Common.Tools;
using Monetization.ResultHandlers;
using Monetization.ViewModels;

namespace Monetization.Services
{
    /// <summary>
    /// Opens and closes the already-have-key screen through the navigator, with its buttons wired
    /// to the wizard.
    /// </summary>
    public class AlreadyHaveKeyUiService : IAlreadyHaveKeyUiServiceSpy
    {
        private readonly INavigator _navigator;

        public AlreadyHaveKeyUiService(INavigator navigator)
        {
            _navigator = navigator;
        }

        public IAlreadyHaveKeyViewModel AlreadyHaveKeyViewModel { get; private set; }

        public void Show(IAlreadyHaveKeyTextProvider textProvider, IAlreadyHaveKeyResultHandler resultHandler)
        {
            // Each Show makes a fresh view model, which replaces the one the other methods use.
            AlreadyHaveKeyViewModel = new AlreadyHaveKeyViewModel(textProvider);
            AlreadyHaveKeyViewModel.OnKeyPropertyChanged += resultHandler.HandleKeyChanged;
            AlreadyHaveKeyViewModel.OnAcceptButtonClicked += resultHandler.HandleEnteredKeyAccept;
            AlreadyHaveKeyViewModel.OnReactivateLinkClicked += resultHandler.HandleReactivateKeyLink;
            AlreadyHaveKeyViewModel.OnCancel += resultHandler.HandleCancel;
            _navigator.Open(AlreadyHaveKeyViewModel);
        }

        /// <summary>
        /// The key field stays disabled while the action runs.
        /// </summary>
        public void ExecuteInDisabledKeyEnterContext(Action action)
        {
            AlreadyHaveKeyViewModel.IsEnterKeyFieldDisabled = true;
            try
            {
                action();
            }
            finally
            {
                // Runs in finally, so the field is enabled again even when the action throws.
                AlreadyHaveKeyViewModel.IsEnterKeyFieldDisabled = false;
            }
        }

        public void ApplyKeyValidationResult(KeyValidationResult keyValidationResult)
        {
            AlreadyHaveKeyViewModel.KeyValidationResult = keyValidationResult;
        }

        public void Close()
        {
            _navigator.Close(AlreadyHaveKeyViewModel);
        }
    }
}
