/*
 * Pays for one fixed offer and then serves as the handler of the already-have-key screen it opens.
 * Show receives this wizard, and the Handle methods below answer that screen. A typed key is
 * validated, and an accepted or reactivated key activates the pack. Accept, successful
 * reactivation and cancel all end in Complete, which closes the screen and then raises Completed.
 * The one-click flow has no state machine: Start runs once, and every later step comes from those
 * handlers.
 */
using System;
using Common.DravotoDialogs;
using Common.Tools;
using Common.Tools.License;
using Monetization.Packs;
using Monetization.Payments;
using Monetization.Services;
using Monetization.Services.AnalyticsSenders;
using Monetization.Services.ReactivateKey;

namespace Monetization.Wizards
{
    /// <summary>
    /// Sells one offer in one click: Start opens the card checkout at once (in-app when the
    /// compatibility checker agrees, else in the browser) and then the already-have-key screen,
    /// where the bought key is entered.
    /// </summary>
    public class OneClickToCheckoutSellingWizard : IOneClickToCheckoutSellingWizard, IAlreadyHaveKeyWizardSpy
    {
        private readonly IPack _pack;
        private readonly IOffer _offer;
        private readonly IPaymentSystem _fastSpringPaymentSystem;
        private readonly IPaymentSystem _inAppFastSpringPaymentSystem;
        private readonly ICompatibilityChecker _inAppCompatibilityChecker;
        private readonly AlreadyHaveKeyUiService _alreadyHaveKeyUiService;
        private readonly IAlreadyHaveKeyTextProvider _textProvider;
        private readonly ILicenseChecker _licenseChecker;
        private readonly IReactivateKeyService _reactivateKeyService;
        private readonly IKeyActivationStatisticsSender _keyActivationStatisticsSender;
        private readonly INotifyDialogShower _dialogShower;
        private readonly IOfferAnalyticsSender _offerAnalyticsSender;

        public OneClickToCheckoutSellingWizard(IPack pack, IOffer offer, IPaymentSystem fastSpringPaymentSystem,
            IPaymentSystem inAppFastSpringPaymentSystem, ICompatibilityChecker inAppCompatibilityChecker,
            AlreadyHaveKeyUiService alreadyHaveKeyUiService, IAlreadyHaveKeyTextProvider textProvider, ILicenseChecker licenseChecker,
            IReactivateKeyService reactivateKeyService, IKeyActivationStatisticsSender keyActivationStatisticsSender,
            INotifyDialogShower dialogShower, IOfferAnalyticsSender offerAnalyticsSender)
        {
            _pack = pack;
            _offer = offer;
            _fastSpringPaymentSystem = fastSpringPaymentSystem;
            _inAppFastSpringPaymentSystem = inAppFastSpringPaymentSystem;
            _inAppCompatibilityChecker = inAppCompatibilityChecker;
            _alreadyHaveKeyUiService = alreadyHaveKeyUiService;
            _textProvider = textProvider;
            _licenseChecker = licenseChecker;
            _reactivateKeyService = reactivateKeyService;
            _keyActivationStatisticsSender = keyActivationStatisticsSender;
            _dialogShower = dialogShower;
            _offerAnalyticsSender = offerAnalyticsSender;
        }

        public event Action Completed;

        /// <summary>
        /// The implicit conversion requires AlreadyHaveKeyUiService to implement
        /// IAlreadyHaveKeyUiServiceSpy, so no cast is needed.
        /// </summary>
        public IAlreadyHaveKeyUiServiceSpy AlreadyHaveKeyUiService => _alreadyHaveKeyUiService;

        public void Start()
        {
            // A new Guid on each Start gives every payment attempt its own PaymentInfo id.
            var paymentInfo = new PaymentInfo(Guid.NewGuid(), _offer);
            // Compatibility is checked again on every Start. When the check fails, the regular
            // FastSpring system takes the payment instead of the in-app one.
            if (_inAppCompatibilityChecker.IsCompatible())
            {
                _inAppFastSpringPaymentSystem.Pay(paymentInfo);
            }
            else
            {
                _fastSpringPaymentSystem.Pay(paymentInfo);
            }
            // This is always logged as a card payment, since PayPal is not offered on this path.
            _offerAnalyticsSender.SendPaySelectedEvent(_offer, "card");

            // Passing this makes the wizard the screen's handler. The screen opens right after Pay
            // returns, and nothing here waits for a payment result.
            _alreadyHaveKeyUiService.Show(_textProvider, this);
        }

        public void HandleKeyChanged(string key)
        {
            KeyValidationResult keyValidationResult = null;
            // CheckKey runs while key entry is disabled. Its result leaves the lambda through the
            // captured local, which starts as null.
            _alreadyHaveKeyUiService.ExecuteInDisabledKeyEnterContext(() => keyValidationResult = _licenseChecker.CheckKey(key, true));
            // The reactivation service sees the result before the screen applies it.
            _reactivateKeyService.HandleKeyValidationResult(keyValidationResult);
            _alreadyHaveKeyUiService.ApplyKeyValidationResult(keyValidationResult);
        }

        public void HandleEnteredKeyAccept(string key)
        {
            _pack.Activate(key);
            // The statistics sender is optional. The null-conditional skips it without stopping
            // the dialog and completion that follow.
            _keyActivationStatisticsSender?.SendKeyActivation(key);
            _dialogShower.ShowSuccessDialog();
            Complete();
        }

        /// <summary>
        /// Activates the pack, without the success dialog, only when the reactivation service
        /// agrees; otherwise the screen stays open.
        /// </summary>
        public void HandleReactivateKeyLink(string key)
        {
            // A failed reactivation returns with the screen still open and Completed not raised.
            if (!_reactivateKeyService.TryReactivateKey(key))
            {
                return;
            }

            _pack.Activate(key);
            _keyActivationStatisticsSender?.SendKeyActivation(key);
            Complete();
        }

        public void HandleCancel()
        {
            // Cancelling also goes through Complete, so Completed is raised whether or not a key
            // was activated.
            Complete();
        }

        private void Complete()
        {
            // The screen is closed before Completed, so Completed listeners find it already
            // closed.
            _alreadyHaveKeyUiService.Close();
            Completed?.Invoke();
        }
    }
}
