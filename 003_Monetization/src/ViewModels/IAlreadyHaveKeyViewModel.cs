/*
 * Declares the contract for a bindable view model where a user types a license key, sees whether
 * it validated, and can accept, close or ask for reactivation.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;
using Common.Tools;
using Common.ViewModels;

namespace Monetization.ViewModels
{
    public interface IAlreadyHaveKeyViewModel : IViewModelBase, INotifyPropertyChanged
    {
        string Key { get; set; }
        string Text { get; set; }
        bool IsEnterKeyFieldDisabled { get; set; }
        KeyValidationResult KeyValidationResult { get; set; }

        bool IsCheckmarkVisible { get; }
        bool IsCrossVisible { get; }

        ICommand EnterKeyCommand { get; }
        ICommand AcceptCommand { get; }
        ICommand CloseCommand { get; }
        ICommand ReactivateKeyCommand { get; }

        /// <summary>
        /// Three of these events carry a string, while OnCancel carries no argument.
        /// </summary>
        event Action<string> OnAcceptButtonClicked;
        event Action<string> OnKeyPropertyChanged;
        event Action<string> OnReactivateLinkClicked;
        event Action OnCancel;
    }
}
