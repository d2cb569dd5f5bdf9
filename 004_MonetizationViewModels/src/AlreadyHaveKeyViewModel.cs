/*
 * Holds the already-have-key screen's state and turns its commands into events that carry the
 * current Key. Setting Key strips spaces and raises OnKeyPropertyChanged. The screen's message and
 * icons change only when a new KeyValidationResult is set from outside. That setter recomputes
 * Text, reports the icon properties and makes the accept command re-query CanAcceptKey.
 */
using System;
using System.Windows.Input;
using Common.Commands;
using Common.Tools;
using Monetization.Services;

namespace Monetization.ViewModels
{
    /// <summary>
    /// View model for the already-have-key screen. As on the key-entry screen, the text, the icons
    /// and the accept command follow the KeyValidationResult, and spaces are stripped from the key.
    /// </summary>
    public class AlreadyHaveKeyViewModel : ViewModelBase, IAlreadyHaveKeyViewModel
    {
        private readonly IAlreadyHaveKeyTextProvider _textProvider;
        private readonly DelegateCommand _acceptCommand;
        private string _key;
        private string _text;
        private bool _isEnterKeyFieldDisabled;
        private KeyValidationResult _keyValidationResult;

        public AlreadyHaveKeyViewModel(IAlreadyHaveKeyTextProvider textProvider)
        {
            _textProvider = textProvider;
            // EnterKeyCommand and AcceptCommand are this one command, so both obey CanAcceptKey
            // and both raise OnAcceptButtonClicked with the stripped key.
            _acceptCommand = new DelegateCommand(() => OnAcceptButtonClicked?.Invoke(Key), () => CanAcceptKey);
            EnterKeyCommand = _acceptCommand;
            CloseCommand = new DelegateCommand(() => OnCancel?.Invoke());
            ReactivateKeyCommand = new DelegateCommand(() => OnReactivateLinkClicked?.Invoke(Key));
            // An initial result is set so the getters below never read a null result. With Key
            // still null, GetText returns the instructions text.
            KeyValidationResult = new KeyValidationResult(false, false, string.Empty, false, false, false);
        }

        public event Action<string> OnAcceptButtonClicked;
        public event Action<string> OnKeyPropertyChanged;
        public event Action<string> OnReactivateLinkClicked;
        public event Action OnCancel;

        public ICommand EnterKeyCommand { get; }
        public ICommand AcceptCommand => _acceptCommand;
        public ICommand CloseCommand { get; }
        public ICommand ReactivateKeyCommand { get; }

        public string Key
        {
            get { return _key; }
            set
            {
                // The null-conditional keeps null as null, and only plain spaces are removed. For
                // example, "AB CD 12" is stored as "ABCD12".
                _key = value?.Replace(" ", string.Empty);
                OnPropertyChanged("Key");
                // This fires on every set, even when the stripped key equals the old one. Text is
                // not recomputed here.
                OnKeyPropertyChanged?.Invoke(_key);
            }
        }

        public string Text
        {
            get { return _text; }
            set
            {
                _text = value;
                OnPropertyChanged("Text");
            }
        }

        public bool IsEnterKeyFieldDisabled
        {
            get { return _isEnterKeyFieldDisabled; }
            set
            {
                _isEnterKeyFieldDisabled = value;
                OnPropertyChanged("IsEnterKeyFieldDisabled");
            }
        }

        public KeyValidationResult KeyValidationResult
        {
            get { return _keyValidationResult; }
            set
            {
                _keyValidationResult = value;
                // Text is recomputed before the notifications that follow, so bindings see the
                // message for the new result.
                Text = GetText();
                OnPropertyChanged("KeyValidationResult");
                OnPropertyChanged("IsCheckmarkVisible");
                OnPropertyChanged("IsCrossVisible");
                // Makes the accept button re-query CanAcceptKey against the new result.
                _acceptCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// A result flagged as an e-mail is never accepted as a key.
        /// </summary>
        public bool CanAcceptKey => KeyValidationResult.IsKeyValid && !KeyValidationResult.IsMail && !KeyValidationResult.IsKeyBlackListed &&
                                    !KeyValidationResult.IsKeyActivatedOnOtherPc;

        public bool IsCheckmarkVisible => CanAcceptKey;

        /// <summary>
        /// An empty key with an invalid result shows neither icon. For example, key "ABC" with
        /// IsKeyValid false shows only the cross.
        /// </summary>
        public bool IsCrossVisible => (!KeyValidationResult.IsKeyValid && !string.IsNullOrEmpty(Key)) || KeyValidationResult.IsMail ||
                                      KeyValidationResult.IsKeyBlackListed || KeyValidationResult.IsKeyActivatedOnOtherPc;

        /// <summary>
        /// An empty key or an e-mail shows the instructions. Expired beats blacklisted, and
        /// blacklisted beats activated elsewhere.
        /// </summary>
        private string GetText()
        {
            if (string.IsNullOrEmpty(Key) || KeyValidationResult.IsMail)
            {
                return _textProvider.KeyInstructionsText;
            }
            // Checked before IsKeyValid, so an expired key shows the expired text even if it is
            // also valid.
            if (KeyValidationResult.IsKeyExpired)
            {
                return _textProvider.KeyHasExpiredText;
            }
            if (KeyValidationResult.IsKeyBlackListed)
            {
                return _textProvider.IllegalKeyText;
            }
            if (KeyValidationResult.IsKeyActivatedOnOtherPc)
            {
                return _textProvider.HasAlreadyBeenActivatedText;
            }
            // IsKeyValid decides the message only when no earlier flag matched.
            return KeyValidationResult.IsKeyValid ? _textProvider.ThankYouText : _textProvider.UnsuccessfulCaseHandlingInstructionsText;
        }
    }
}
