/*
 * Contract for a key-entry view that can be shown or hidden, binds the typed key and its
 * validation outcome, and raises events for entering, getting, reactivating or getting a free key.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;
using Common.Tools;

namespace Monetization.ViewModels
{
    public interface IEnterKeyViewModel : IViewModelWithVisibility, INotifyPropertyChanged
    {
        string Key { get; set; }
        string Text { get; set; }
        bool IsEnterKeyFieldDisabled { get; set; }
        KeyValidationResult KeyValidationResult { get; set; }
        bool IsCheckmarkVisible { get; }
        bool IsCrossVisible { get; }
        /// <summary>
        /// Settable by the owner of the view model, unlike the two read-only visibility flags
        /// above.
        /// </summary>
        bool AllowPressKey { get; set; }

        ICommand EnterKeyCommand { get; }
        ICommand ReactivateKeyCommand { get; }
        ICommand GetFreeKeyCommand {get;}
        ICommand GetKeyCommand {get;}

        event Action<string> OnAcceptButtonClicked;
        event EventHandler OnEnterKeyButtonClicked;
        event EventHandler OnGetKeyLinkClicked;
        event EventHandler OnReactivateKeyClicked;
        event EventHandler OnGetFreeKeyClicked;
    }
}
