/*
 * Runs a paid pack's purchase dialog as a Stateless state machine. Callers feed UI actions in
 * through Fire, the configured transitions pick the next state, and each state's entry action
 * raises a matching event through the injected executor so listeners can show the offer, the
 * discount, key entry, a payment page or the success dialog. The state lives in CurrentState,
 * which the machine reads and writes through the lambdas given in the constructor. Triggers that
 * carry data (an offer or a key) reach their entry handlers as one object[] argument, and the
 * handler reads its first element. Entering Completed raises Completed and then fires
 * CompletedEventFired, which returns the machine to Initial so the flow can run again.
 */
using System;
using System.Collections.Concurrent;
using System.Text;
using Common.Tools;
using Monetization.Packs.SuperSpeedWithFastSpring;
using Monetization.Payments;
using Stateless;

namespace Monetization.Packs.SuperSpeedWithFastSpring
{
    public class SuperSpeedPackStateMachineWithFastSpring : ISuperSpeedPackStateMachineWithFastSpring, IDotGraphExportable
    {
        /// <summary>
        /// Backing store for the machine's state. After construction only the machine's setter
        /// lambda changes it, so reading it gives the state after the latest transition.
        /// </summary>
        public SuperSpeedPackSellingStateWithFastSpring CurrentState { get; private set; }

        /// <summary>
        /// Records each trigger passed to Fire. Entries are removed only when a rejected trigger is
        /// reported; the whole history is then popped, newest first, into the exception message.
        /// </summary>
        private readonly ConcurrentStack<SuperSpeedPackStateMachineTriggerWithFastSpring> _triggersStack = new ConcurrentStack<SuperSpeedPackStateMachineTriggerWithFastSpring>();

        public event EventHandler<OfferAcceptedEventArgs> UrlFastspringOpening;
        public event EventHandler<OfferAcceptedEventArgs> PayPalShoppingCartOpening;
        public event EventHandler OfferShow;
        public event EventHandler DiscountOfferShow;
        public event EventHandler EnterKeyShow;
        public event EventHandler<KeyChangedEventArgs> EnterKeyTyping;
        public event EventHandler<KeyChangedEventArgs> EnterKeyAccept;
        public event EventHandler SuccessDialog;
        public event EventHandler<KeyChangedEventArgs> EnterKeyInstalled;
        public event Action Completed;

        /// <summary>
        /// Each event is raised by passing a lambda to this executor's Execute, not by invoking it
        /// inline.
        /// </summary>
        private readonly IExecutor _wrapper;
        private readonly StateMachine<SuperSpeedPackSellingStateWithFastSpring, SuperSpeedPackStateMachineTriggerWithFastSpring> _stateMachine;

        public SuperSpeedPackStateMachineWithFastSpring(IExecutor wrapper, SuperSpeedPackSellingStateWithFastSpring initial = SuperSpeedPackSellingStateWithFastSpring.Initial)
        {
            _wrapper = wrapper;

            CurrentState = initial;
            // Stateless gets accessor lambdas instead of owning the state, so CurrentState and the
            // machine's state are one value. The initial argument lets a caller start the flow in
            // any state.
            _stateMachine = new StateMachine<SuperSpeedPackSellingStateWithFastSpring, SuperSpeedPackStateMachineTriggerWithFastSpring>(() => CurrentState, s => CurrentState = s);

            // From Initial the flow either starts the sale at Offer or, through
            // EnterKeyInstalledShow, shows a key that is already installed.
            _stateMachine.Configure(SuperSpeedPackSellingStateWithFastSpring.Initial)
                .Permit(SuperSpeedPackStateMachineTriggerWithFastSpring.OfferShow, SuperSpeedPackSellingStateWithFastSpring.Offer)
                .Permit(SuperSpeedPackStateMachineTriggerWithFastSpring.EnterKeyInstalledShow, SuperSpeedPackSellingStateWithFastSpring.EnterKeyInstalled);

            // Closing the first offer does not end the flow; it moves to the discount offer.
            // Example: from Offer, CloseClicked gives DiscountOffer, and a second CloseClicked
            // gives Completed, whose entry fires CompletedEventFired and lands in Initial.
            _stateMachine.Configure(SuperSpeedPackSellingStateWithFastSpring.Offer)
                .Permit(SuperSpeedPackStateMachineTriggerWithFastSpring.OfferPayPalButtonClicked, SuperSpeedPackSellingStateWithFastSpring.OpenPayPalUrl)
                .Permit(SuperSpeedPackStateMachineTriggerWithFastSpring.OfferFastSpringButtonClicked, SuperSpeedPackSellingStateWithFastSpring.OpenFastSpringUrl)
                .Permit(SuperSpeedPackStateMachineTriggerWithFastSpring.OfferAlreadyHaveKeyClicked, SuperSpeedPackSellingStateWithFastSpring.EnterKey)
                .Permit(SuperSpeedPackStateMachineTriggerWithFastSpring.CloseClicked, SuperSpeedPackSellingStateWithFastSpring.DiscountOffer)
                .OnEntry(OnOfferShow);

            // Mirrors Offer but routes into the FromDiscount states. Those states carry the fact
            // that the discount was already shown, so closing later ends the flow instead of
            // offering the discount again.
            _stateMachine.Configure(SuperSpeedPackSellingStateWithFastSpring.DiscountOffer)
                .Permit(SuperSpeedPackStateMachineTriggerWithFastSpring.OfferPayPalButtonClicked, SuperSpeedPackSellingStateWithFastSpring.OpenPayPalUrlFromDiscount)
                .Permit(SuperSpeedPackStateMachineTriggerWithFastSpring.OfferFastSpringButtonClicked, SuperSpeedPackSellingStateWithFastSpring.OpenFastSpringUrlFromDiscount)
                .Permit(SuperSpeedPackStateMachineTriggerWithFastSpring.OfferAlreadyHaveKeyClicked, SuperSpeedPackSellingStateWithFastSpring.EnterKeyFromDiscount)
                .Permit(SuperSpeedPackStateMachineTriggerWithFastSpring.CloseClicked, SuperSpeedPackSellingStateWithFastSpring.Completed)
                .OnEntry(OnDiscountOfferShow);

            // The parameterised entry handler runs when the state is entered by
            // OfferPayPalButtonClicked and receives the offer passed to Fire. Once the external
            // page is open, UrlOpened moves on to key entry.
            _stateMachine.Configure(SuperSpeedPackSellingStateWithFastSpring.OpenPayPalUrl)
                .Permit(SuperSpeedPackStateMachineTriggerWithFastSpring.UrlOpened, SuperSpeedPackSellingStateWithFastSpring.EnterKey)
                .OnEntryFrom(WrapTriggerWithParameters(SuperSpeedPackStateMachineTriggerWithFastSpring.OfferPayPalButtonClicked), OnPayPalShoppingCartOpening);

            // Same as OpenPayPalUrl, but UrlOpened continues in the discount branch.
            _stateMachine.Configure(SuperSpeedPackSellingStateWithFastSpring.OpenPayPalUrlFromDiscount)
                .Permit(SuperSpeedPackStateMachineTriggerWithFastSpring.UrlOpened, SuperSpeedPackSellingStateWithFastSpring.EnterKeyFromDiscount)
                .OnEntryFrom(WrapTriggerWithParameters(SuperSpeedPackStateMachineTriggerWithFastSpring.OfferPayPalButtonClicked), OnPayPalShoppingCartOpening);

            _stateMachine.Configure(SuperSpeedPackSellingStateWithFastSpring.OpenFastSpringUrl)
                .Permit(SuperSpeedPackStateMachineTriggerWithFastSpring.UrlOpened, SuperSpeedPackSellingStateWithFastSpring.EnterKey)
                .OnEntryFrom(WrapTriggerWithParameters(SuperSpeedPackStateMachineTriggerWithFastSpring.OfferFastSpringButtonClicked), OnUrlFastspringOpening);

            _stateMachine.Configure(SuperSpeedPackSellingStateWithFastSpring.OpenFastSpringUrlFromDiscount)
                .Permit(SuperSpeedPackStateMachineTriggerWithFastSpring.UrlOpened, SuperSpeedPackSellingStateWithFastSpring.EnterKeyFromDiscount)
                .OnEntryFrom(WrapTriggerWithParameters(SuperSpeedPackStateMachineTriggerWithFastSpring.OfferFastSpringButtonClicked), OnUrlFastspringOpening);

            // Plain OnEntry runs on every entry, whether from Offer or from either URL state, so
            // EnterKeyShow is raised each time. EnterKeyGetKey returns to Offer so a key can be
            // bought.
            _stateMachine.Configure(SuperSpeedPackSellingStateWithFastSpring.EnterKey)
                .Permit(SuperSpeedPackStateMachineTriggerWithFastSpring.CloseClicked, SuperSpeedPackSellingStateWithFastSpring.DiscountOffer)
                .Permit(SuperSpeedPackStateMachineTriggerWithFastSpring.EnterKeyTyping, SuperSpeedPackSellingStateWithFastSpring.EnterKeyTyping)
                .Permit(SuperSpeedPackStateMachineTriggerWithFastSpring.EnterKeyGetKey, SuperSpeedPackSellingStateWithFastSpring.Offer)
                .OnEntry(OnEnterKeyShow);

            _stateMachine.Configure(SuperSpeedPackSellingStateWithFastSpring.EnterKeyFromDiscount)
                .Permit(SuperSpeedPackStateMachineTriggerWithFastSpring.CloseClicked, SuperSpeedPackSellingStateWithFastSpring.Completed)
                .Permit(SuperSpeedPackStateMachineTriggerWithFastSpring.EnterKeyTyping, SuperSpeedPackSellingStateWithFastSpring.EnterKeyTypingFromDiscount)
                .Permit(SuperSpeedPackStateMachineTriggerWithFastSpring.EnterKeyGetKey, SuperSpeedPackSellingStateWithFastSpring.DiscountOffer)
                .OnEntry(OnEnterKeyShow);

            // PermitReentry makes each EnterKeyTyping trigger exit and re-enter this state, so
            // OnEnterKeyTyping runs once per trigger with the latest key text passed to Fire.
            _stateMachine.Configure(SuperSpeedPackSellingStateWithFastSpring.EnterKeyTyping)
                .PermitReentry(SuperSpeedPackStateMachineTriggerWithFastSpring.EnterKeyTyping)
                .Permit(SuperSpeedPackStateMachineTriggerWithFastSpring.CloseClicked, SuperSpeedPackSellingStateWithFastSpring.DiscountOffer)
                .Permit(SuperSpeedPackStateMachineTriggerWithFastSpring.EnterKeyAccept, SuperSpeedPackSellingStateWithFastSpring.EnterKeyAccept)
                .Permit(SuperSpeedPackStateMachineTriggerWithFastSpring.EnterKeyGetKey, SuperSpeedPackSellingStateWithFastSpring.Offer)
                .OnEntryFrom(WrapTriggerWithParameters(SuperSpeedPackStateMachineTriggerWithFastSpring.EnterKeyTyping), OnEnterKeyTyping);

            _stateMachine.Configure(SuperSpeedPackSellingStateWithFastSpring.EnterKeyTypingFromDiscount)
                .PermitReentry(SuperSpeedPackStateMachineTriggerWithFastSpring.EnterKeyTyping)
                .Permit(SuperSpeedPackStateMachineTriggerWithFastSpring.CloseClicked, SuperSpeedPackSellingStateWithFastSpring.Completed)
                .Permit(SuperSpeedPackStateMachineTriggerWithFastSpring.EnterKeyAccept, SuperSpeedPackSellingStateWithFastSpring.EnterKeyAccept)
                .Permit(SuperSpeedPackStateMachineTriggerWithFastSpring.EnterKeyGetKey, SuperSpeedPackSellingStateWithFastSpring.DiscountOffer)
                .OnEntryFrom(WrapTriggerWithParameters(SuperSpeedPackStateMachineTriggerWithFastSpring.EnterKeyTyping), OnEnterKeyTyping);

            // Both typing branches end here, so after acceptance CloseClicked ends the flow no
            // matter which offer was shown first.
            _stateMachine.Configure(SuperSpeedPackSellingStateWithFastSpring.EnterKeyAccept)
                .Permit(SuperSpeedPackStateMachineTriggerWithFastSpring.CloseClicked, SuperSpeedPackSellingStateWithFastSpring.Completed)
                .Permit(SuperSpeedPackStateMachineTriggerWithFastSpring.SuccessDialogShow, SuperSpeedPackSellingStateWithFastSpring.SuccessDialog)
                .OnEntryFrom(WrapTriggerWithParameters(SuperSpeedPackStateMachineTriggerWithFastSpring.EnterKeyAccept), OnEnterKeyAccept);

            // Closing the installed-key view goes straight back to Initial without passing through
            // Completed, so the Completed event is not raised on this path.
            _stateMachine.Configure(SuperSpeedPackSellingStateWithFastSpring.EnterKeyInstalled)
                .Permit(SuperSpeedPackStateMachineTriggerWithFastSpring.CloseClicked, SuperSpeedPackSellingStateWithFastSpring.Initial)
                .OnEntryFrom(WrapTriggerWithParameters(SuperSpeedPackStateMachineTriggerWithFastSpring.EnterKeyInstalledShow), OnEnterKeyInstalledShow);

            _stateMachine.Configure(SuperSpeedPackSellingStateWithFastSpring.SuccessDialog)
                .Permit(SuperSpeedPackStateMachineTriggerWithFastSpring.CloseClicked, SuperSpeedPackSellingStateWithFastSpring.Completed)
                .Permit(SuperSpeedPackStateMachineTriggerWithFastSpring.SuccessDialogOkClicked, SuperSpeedPackSellingStateWithFastSpring.Completed)
                .OnEntry(OnSuccessDialog);

            // Completed is only passed through: its entry action sends CompletedEventFired, which
            // moves the machine back to Initial.
            _stateMachine.Configure(SuperSpeedPackSellingStateWithFastSpring.Completed)
                .Permit(SuperSpeedPackStateMachineTriggerWithFastSpring.CompletedEventFired, SuperSpeedPackSellingStateWithFastSpring.Initial)
                .OnEntry(OnCompleted);
        }

        /// <summary>
        /// Listeners get Completed before the state goes back to Initial. The follow-up trigger
        /// goes through the public Fire, so it is pushed on the trigger stack too. When both happen
        /// depends on the executor.
        /// </summary>
        private void OnCompleted()
        {
            _wrapper.Execute(() =>
            {
                Completed?.Invoke();
                Fire(SuperSpeedPackStateMachineTriggerWithFastSpring.CompletedEventFired);
            });
        }

        private void OnSuccessDialog()
        {
            _wrapper.Execute(() =>
            {
                this.SuccessDialog?.Invoke(this, EventArgs.Empty);
            });
        }

        /// <summary>
        /// Wraps every trigger as a one-argument parameterised trigger and passes the whole params
        /// array as that single argument, so handlers registered with OnEntryFrom can read it as
        /// object[]. States with plain OnEntry ignore the argument, so triggers without data can be
        /// fired with an empty array. If the current state does not permit the trigger, Stateless
        /// throws InvalidOperationException, which is rethrown here with the trigger history
        /// appended.
        /// </summary>
        public void Fire(SuperSpeedPackStateMachineTriggerWithFastSpring trigger, params object[] parameters)
        {
            try
            {
                _triggersStack.Push(trigger);
                var triggerWithParameters = WrapTriggerWithParameters(trigger);
                // The cast keeps the array as one argument, which is the shape the entry handlers
                // unpack.
                _stateMachine.Fire(triggerWithParameters, (object)parameters);
            }
            catch (InvalidOperationException e)
            {
                var builder = new StringBuilder();
                builder.AppendLine(e.Message);
                builder.AppendLine("Triggers stack:");
                SuperSpeedPackStateMachineTriggerWithFastSpring currentTrigger;
                // Popping empties the stack, so a later error lists only the triggers fired after
                // this one. The newest trigger is listed first.
                while (_triggersStack.TryPop(out currentTrigger))
                {
                    builder.AppendLine(currentTrigger.ToString());
                }
                // The original exception is kept as the inner exception.
                throw new InvalidOperationException(builder.ToString(), e);
            }
        }

        /// <summary>
        /// A fresh wrapper on each call is enough because the configured OnEntryFrom handlers and
        /// the fired triggers are matched by the underlying enum value. The object argument type
        /// accepts any parameter array.
        /// </summary>
        private StateMachine<SuperSpeedPackSellingStateWithFastSpring, SuperSpeedPackStateMachineTriggerWithFastSpring>.TriggerWithParameters<object> WrapTriggerWithParameters(SuperSpeedPackStateMachineTriggerWithFastSpring trigger)
        {
            return new StateMachine<SuperSpeedPackSellingStateWithFastSpring, SuperSpeedPackStateMachineTriggerWithFastSpring>.TriggerWithParameters<object>(trigger);
        }

        private void OnUrlFastspringOpening(object param)
        {
            // Precondition: the first Fire parameter is an IOffer. A missing parameter or one of
            // another type throws here, before the executor runs. That exception is not an
            // InvalidOperationException, so Fire does not catch or annotate it.
            var offer = (IOffer)((object[])param)[0];
            _wrapper.Execute(() =>
            {
                this.UrlFastspringOpening?.Invoke(this, new OfferAcceptedEventArgs(offer));
            });
        }

        private void OnPayPalShoppingCartOpening(object param)
        {
            // Same contract as the FastSpring handler: the offer comes in as the first Fire
            // parameter.
            var offer = (IOffer)((object[])param)[0];
            _wrapper.Execute(() =>
            {
                this.PayPalShoppingCartOpening?.Invoke(this, new OfferAcceptedEventArgs(offer));
            });
        }

        /// <summary>
        /// Runs on every entry to Offer, including returns from key entry through EnterKeyGetKey.
        /// </summary>
        private void OnOfferShow()
        {
            _wrapper.Execute(() =>
            {
                this.OfferShow?.Invoke(this, EventArgs.Empty);
            });
        }

        private void OnDiscountOfferShow()
        {
            _wrapper.Execute(() =>
            {
                DiscountOfferShow?.Invoke(this, EventArgs.Empty);
            });
        }

        private void OnEnterKeyShow()
        {
            _wrapper.Execute(() =>
            {
                this.EnterKeyShow?.Invoke(this, EventArgs.Empty);
            });
        }

        private void OnEnterKeyTyping(object param)
        {
            // The key is read from the first Fire parameter. A null entry passes the string cast
            // and reaches listeners as null.
            var key = (string)((object[])param)[0];
            _wrapper.Execute(() =>
            {
                this.EnterKeyTyping?.Invoke(this, new KeyChangedEventArgs(key));
            });
        }

        private void OnEnterKeyAccept(object param)
        {
            // Entered from either typing state, so the key sent with EnterKeyAccept is passed on
            // as given.
            var key = (string)((object[])param)[0];
            _wrapper.Execute(() =>
            {
                this.EnterKeyAccept?.Invoke(this, new KeyChangedEventArgs(key));
            });
        }

        private void OnEnterKeyInstalledShow(object param)
        {
            // This state is entered only from Initial by EnterKeyInstalledShow, and that trigger
            // must carry the key string as its first parameter.
            var key = (string)((object[])param)[0];
            _wrapper.Execute(() =>
            {
                this.EnterKeyInstalled?.Invoke(this, new KeyChangedEventArgs(key));
            });
        }

        /// <summary>
        /// Returns DOT text of the configured states and transitions, built from the machine's
        /// GetInfo description. It shows the configuration, not the history of triggers fired.
        /// </summary>
        public string ExportToDotGraph()
        {
            return Stateless.Graph.UmlDotGraph.Format(_stateMachine.GetInfo());
        }
    }
}
