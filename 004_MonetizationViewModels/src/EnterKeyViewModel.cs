/*
 * Drives a key entry panel. The view sets Key while the panel is visible, and outside code assigns
 * KeyValidationResult. That assignment recomputes the message Text, the free key flag, the cross,
 * checkmark and link states, and re-queries both accept commands. The button commands only raise
 * events, so validation and activation happen in subscribers. Commands are created lazily and
 * cached, so a later result refreshes the same instances the view is bound to.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Common.Commands;
using Common.Tools;
using Monetization.Services.TextProviders;

namespace Monetization.ViewModels
{
    public class EnterKeyViewModel : ViewModelBase, IEnterKeyViewModel
    {
        private readonly IKeyValidationTextProvider _keyValidationTextProvider;
        private bool _isVisible;
        private string _key;
        private string _text;
        private KeyValidationResult _keyValidationResult;
        private readonly bool _isReferralSystemEnabled;
        private bool _isGetKeyLinkVisible = true;
        private bool _isEnterKeyFieldDisabled;
        private bool _getFreeKeyVisibility;
        private DelegateCommand _enterKeyCommand;
        private DelegateCommand _getKeyCommand;
        private DelegateCommand _acceptCommand;
        private DelegateCommand _reactivateKeyCommand;
        private DelegateCommand _getFreeKeyCommand;

        /// <summary>
        /// Chains to the single-argument constructor, which runs first and computes the free key
        /// flag while _isReferralSystemEnabled is still false, so that flag stays false until the
        /// next KeyValidationResult is assigned.
        /// </summary>
        public EnterKeyViewModel(IKeyValidationTextProvider keyValidationTextProvider, bool isReferralSystemEnabled)
            : this(keyValidationTextProvider)
        {
            _isReferralSystemEnabled = isReferralSystemEnabled;
        }

        public bool AllowPressKey { get; set; } = true;

        public EnterKeyViewModel(IKeyValidationTextProvider keyValidationTextProvider)
        {
            _keyValidationTextProvider = keyValidationTextProvider;
            // Going through the property rather than the field runs the same refresh as any later
            // result, so the derived flags start consistent; Key is still null here, so Text
            // becomes the key instructions.
            KeyValidationResult = new KeyValidationResult(false, false, string.Empty, false, false, false);
            EnterKeyOrEmail = keyValidationTextProvider.EnterKeyOrEmailText;
            UpdateText();
        }

        /// <summary>
        /// Runs both other constructors first, so this flag is set last; it can only turn
        /// IsGetKeyLinkVisible off, never on.
        /// </summary>
        public EnterKeyViewModel(IKeyValidationTextProvider keyValidationTextProvider, bool isReferralSystemEnabled, bool isGetKeyLinkVisible)
            : this(keyValidationTextProvider, isReferralSystemEnabled)
        {
            _isGetKeyLinkVisible = isGetKeyLinkVisible;
        }

        public ICommand EnterKeyCommand
        {
            get
            {
                // Cached so the RaiseCanExecuteChanged call in the KeyValidationResult setter
                // reaches the instance the view holds; enabled under the same rule as
                // AcceptCommand.
                return _enterKeyCommand ?? (_enterKeyCommand = new DelegateCommand(EnterKeyCommandExecute,
                           () => CanAcceptKey));
            }
        }
        public ICommand GetKeyCommand
        {
            get { return _getKeyCommand ?? (_getKeyCommand = new DelegateCommand(GetKeyCommandExecute)); }
        }
        public ICommand AcceptCommand
        {
            get { return _acceptCommand ?? (_acceptCommand = new DelegateCommand(() => OnAcceptButtonClicked?.Invoke(Key), 
                () => CanAcceptKey)); }
        }
        public ICommand ReactivateKeyCommand
        {
            get { return _reactivateKeyCommand ?? (_reactivateKeyCommand = new DelegateCommand(ReactivateKeyCommandExecute)); }
        }
        public ICommand GetFreeKeyCommand
        {
            get { return  _getFreeKeyCommand ?? (_getFreeKeyCommand = new DelegateCommand(GetFreeKeyCommandExecute));}
        }

        public event Action<string> OnAcceptButtonClicked;
        public event EventHandler OnEnterKeyButtonClicked;
        public event EventHandler OnGetKeyLinkClicked;
        public event EventHandler OnReactivateKeyClicked;
        public event EventHandler OnGetFreeKeyClicked;

        public string EnterKeyOrEmail { get; }

        public bool IsVisible
        {
            get { return _isVisible; }
            set
            {
                _isVisible = value;
                OnPropertyChanged("IsVisible");
            }
        }

        public string Key
        {
            get { return _key; }
            set
            {
                // Writes made while the panel is hidden are dropped, and spaces are stripped, so
                // "AB CD 12" is stored as "ABCD12". Text and the cross are not recomputed here;
                // they refresh only when a new KeyValidationResult is assigned.
                if (!_isVisible)
                {
                    return;
                }
                _key = value.Replace(" ", string.Empty);
                OnPropertyChanged("Key");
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

        public KeyValidationResult KeyValidationResult
        {
            get { return _keyValidationResult; }
            set
            {
                // Text is rebuilt before the notifications go out, so listeners read the new
                // message; a command still null has never been requested, so there is nothing to
                // re-query.
                _keyValidationResult = value;
                UpdateText();
                UpdateGetFreeKeyVisibility();
                OnPropertyChanged("IsCrossVisible");
                OnPropertyChanged("IsCheckmarkVisible");
                OnPropertyChanged("KeyValidationResult");
                OnPropertyChanged("IsGetKeyLinkVisible");
                OnPropertyChanged("IsReactivationLinkLinkVisible");
                _acceptCommand?.RaiseCanExecuteChanged();
                _enterKeyCommand?.RaiseCanExecuteChanged();
            }
        }

        public bool IsGetKeyLinkVisible
        {
            get
            {
                // Shown while the key is unusable or used elsewhere, except for a blacklisted key
                // that has not expired, where the free key option may appear instead. Example:
                // valid, activated on another PC, not blacklisted, flag true gives true; valid and
                // unused gives false.
                return (!KeyValidationResult.IsKeyValid || KeyValidationResult.IsKeyActivatedOnOtherPc) &&
                       (!KeyValidationResult.IsKeyBlackListed || KeyValidationResult.IsKeyExpired) &&
                       _isGetKeyLinkVisible;
            }
        }

        public bool IsReactivationLinkLinkVisible
        {
            // An expired key never offers reactivation, even when the result allows it.
            get { return KeyValidationResult.CanReactivate && !KeyValidationResult.IsKeyExpired; }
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

        public bool CanAcceptKey
        {
            get
            {
                // A valid result still fails if it was recognised as a mail address, is
                // blacklisted or is active on another PC.
                return KeyValidationResult.IsKeyValid && !KeyValidationResult.IsMail && !KeyValidationResult.IsKeyBlackListed &&
                       !KeyValidationResult.IsKeyActivatedOnOtherPc;
            }
        }

        public bool IsCheckmarkVisible => CanAcceptKey;

        public bool IsCrossVisible
        {
            get
            {
                // Never true together with IsCheckmarkVisible, since CanAcceptKey needs a valid
                // key and none of the other flags; both are false for an invalid result with an
                // empty Key, so an empty field shows neither.
                return ((!KeyValidationResult.IsKeyValid && !string.IsNullOrEmpty(Key)) || KeyValidationResult.IsMail ||
                        KeyValidationResult.IsKeyBlackListed || KeyValidationResult.IsKeyActivatedOnOtherPc);
            }
        }

        public bool GetFreeKeyVisibility
        {
            get { return _getFreeKeyVisibility; }
            set
            {
                // Skips the notification when nothing changes, unlike the other setters here.
                if (_getFreeKeyVisibility == value)
                    return;
                _getFreeKeyVisibility = value;
                OnPropertyChanged("GetFreeKeyVisibility");
            }
        }

        private void EnterKeyCommandExecute()
        {
            OnEnterKeyButtonClicked?.Invoke(this, EventArgs.Empty);
        }

        private void GetKeyCommandExecute()
        {
            OnGetKeyLinkClicked?.Invoke(this, EventArgs.Empty);
        }

        private void ReactivateKeyCommandExecute()
        {
            OnReactivateKeyClicked?.Invoke(this, EventArgs.Empty);
        }

        private void GetFreeKeyCommandExecute()
        {
            OnGetFreeKeyClicked?.Invoke(this, EventArgs.Empty);
        }

        private void UpdateText()
        {
            // Checks run in priority order, so a key that is both expired and blacklisted shows
            // the expired text, and a mail address gets the same instructions as an empty field.
            if (string.IsNullOrEmpty(Key))
            {
                Text = _keyValidationTextProvider.KeyInstructionsText;
            }
            else if (KeyValidationResult.IsMail)
            {
                Text = _keyValidationTextProvider.KeyInstructionsText;
            }
            else if (KeyValidationResult.IsKeyExpired)
            {
                Text = _keyValidationTextProvider.KeyHasExpiredText;
            }
            else if (KeyValidationResult.IsKeyBlackListed)
            {
                Text = _keyValidationTextProvider.IllegalKeyText;
            }
            else if (KeyValidationResult.IsKeyActivatedOnOtherPc)
            {
                Text = _keyValidationTextProvider.HasAlreadyBeenActivatedText;
            }
            else
            {
                Text = KeyValidationResult.IsKeyValid ? _keyValidationTextProvider.ThankYouText : _keyValidationTextProvider.UnsuccessfulCaseHandlingInstructionsText;
            }
        }

        private void UpdateGetFreeKeyVisibility()
        {
            // True only for a blacklisted, unexpired key with referrals enabled, which is exactly
            // the case where IsGetKeyLinkVisible is forced off.
            GetFreeKeyVisibility = KeyValidationResult.IsKeyBlackListed && !KeyValidationResult.IsKeyExpired && _isReferralSystemEnabled;
        }
    }
}
