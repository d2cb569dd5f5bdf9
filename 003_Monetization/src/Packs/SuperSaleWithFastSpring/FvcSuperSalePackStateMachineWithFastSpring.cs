/*
 * Runs the super sale purchase screens on the same pattern as the remove branding machine. It is a
 * Stateless machine whose state lives in CurrentState; Fire records each trigger and sends the
 * params array as one argument, and entry actions unpack element 0 and raise events through the
 * IExecutor. There is a single track: key entry, acceptance and the success screen each end the
 * sale on a close, while the installed-key screen closes straight back to Initial.
 */
using System;
using System.Collections.Concurrent;
using System.Text;
using Common.Tools;
using Monetization.Payments;
using Stateless;

namespace Monetization.Packs.SuperSaleWithFastSpring
{
    /// <summary>
    /// Sells the super sale pack by card only: the store checkout opens at once, then key entry
    /// and success. There is no offer screen and no discount. Entering Completed raises Completed
    /// and returns to Initial.
    /// </summary>
    public class FvcSuperSalePackStateMachineWithFastSpring : IFvcSuperSalePackStateMachineWithFastSpring, IDotGraphExportable
    {
        /// <summary>
        /// Fire pushes every trigger here, successful or not, before the library sees it.
        /// </summary>
        private readonly ConcurrentStack<FvcSuperSalePackStateMachineTriggerWithFastSpring> _triggersStack = new ConcurrentStack<FvcSuperSalePackStateMachineTriggerWithFastSpring>();
        /// <summary>
        /// Every event is raised inside this executor's Execute.
        /// </summary>
        private readonly IExecutor _wrapper;
        private readonly StateMachine<FvcSuperSalePackSellingStateWithFastSpring, FvcSuperSalePackStateMachineTriggerWithFastSpring> _stateMachine;

        public event EventHandler<OfferAcceptedEventArgs> UrlFastspringOpening;
        public event EventHandler EnterKeyShow;
        public event EventHandler<KeyChangedEventArgs> EnterKeyTyping;
        public event EventHandler<KeyChangedEventArgs> EnterKeyAccept;
        public event EventHandler SuccessDialog;
        public event EventHandler<KeyChangedEventArgs> EnterKeyInstalled;
        public event Action Completed;

        /// <summary>
        /// Construction runs no entry action, so starting in another state raises nothing until the
        /// first permitted Fire.
        /// </summary>
        public FvcSuperSalePackStateMachineWithFastSpring(IExecutor wrapper, FvcSuperSalePackSellingStateWithFastSpring initial = FvcSuperSalePackSellingStateWithFastSpring.Initial)
        {
            _wrapper = wrapper;

            CurrentState = initial;
            _stateMachine = new StateMachine<FvcSuperSalePackSellingStateWithFastSpring, FvcSuperSalePackStateMachineTriggerWithFastSpring>(() => CurrentState, s => CurrentState = s);

            // Initial accepts three triggers: the card button, whose first parameter must be the
            // IOffer; the key link; and EnterKeyInstalledShow. Any other trigger, CloseClicked
            // included, throws.
            _stateMachine.Configure(FvcSuperSalePackSellingStateWithFastSpring.Initial)
                .Permit(FvcSuperSalePackStateMachineTriggerWithFastSpring.OfferFastSpringButtonClicked, FvcSuperSalePackSellingStateWithFastSpring.OpenFastSpringUrl)
                .Permit(FvcSuperSalePackStateMachineTriggerWithFastSpring.OfferAlreadyHaveKeyClicked, FvcSuperSalePackSellingStateWithFastSpring.EnterKey)
                .Permit(FvcSuperSalePackStateMachineTriggerWithFastSpring.EnterKeyInstalledShow, FvcSuperSalePackSellingStateWithFastSpring.EnterKeyInstalled);

            // CloseClicked is not permitted while the checkout opens and throws; UrlOpened is the
            // only way on, and it always leads to EnterKey.
            _stateMachine.Configure(FvcSuperSalePackSellingStateWithFastSpring.OpenFastSpringUrl)
                .Permit(FvcSuperSalePackStateMachineTriggerWithFastSpring.UrlOpened, FvcSuperSalePackSellingStateWithFastSpring.EnterKey)
                .OnEntryFrom(WrapTriggerWithParameters(FvcSuperSalePackStateMachineTriggerWithFastSpring.OfferFastSpringButtonClicked), OnUrlFastspringOpening);

            // The key screen has no offer to go back to, so the free key link leaves the state as
            // it is.
            _stateMachine.Configure(FvcSuperSalePackSellingStateWithFastSpring.EnterKey)
                .Permit(FvcSuperSalePackStateMachineTriggerWithFastSpring.CloseClicked, FvcSuperSalePackSellingStateWithFastSpring.Completed)
                .Permit(FvcSuperSalePackStateMachineTriggerWithFastSpring.EnterKeyTyping, FvcSuperSalePackSellingStateWithFastSpring.EnterKeyTyping)
                .Ignore(FvcSuperSalePackStateMachineTriggerWithFastSpring.EnterKeyGetKey)
                .OnEntry(OnEnterKeyShow);

            // Reentry reruns the entry action, so every typing fire raises EnterKeyTyping with its
            // own key. A close ends the sale at once, as this flow has no discount to fall back
            // to.
            _stateMachine.Configure(FvcSuperSalePackSellingStateWithFastSpring.EnterKeyTyping)
                .PermitReentry(FvcSuperSalePackStateMachineTriggerWithFastSpring.EnterKeyTyping)
                .Permit(FvcSuperSalePackStateMachineTriggerWithFastSpring.CloseClicked, FvcSuperSalePackSellingStateWithFastSpring.Completed)
                .Permit(FvcSuperSalePackStateMachineTriggerWithFastSpring.EnterKeyAccept, FvcSuperSalePackSellingStateWithFastSpring.EnterKeyAccept)
                .Ignore(FvcSuperSalePackStateMachineTriggerWithFastSpring.EnterKeyGetKey)
                .OnEntryFrom(WrapTriggerWithParameters(FvcSuperSalePackStateMachineTriggerWithFastSpring.EnterKeyTyping), OnEnterKeyTyping);

            // Entry raises EnterKeyAccept with the accept trigger's key; SuccessDialogShow leads
            // to the success screen, and a close finishes.
            _stateMachine.Configure(FvcSuperSalePackSellingStateWithFastSpring.EnterKeyAccept)
                .Permit(FvcSuperSalePackStateMachineTriggerWithFastSpring.CloseClicked, FvcSuperSalePackSellingStateWithFastSpring.Completed)
                .Permit(FvcSuperSalePackStateMachineTriggerWithFastSpring.SuccessDialogShow, FvcSuperSalePackSellingStateWithFastSpring.SuccessDialog)
                .OnEntryFrom(WrapTriggerWithParameters(FvcSuperSalePackStateMachineTriggerWithFastSpring.EnterKeyAccept), OnEnterKeyAccept);

            // The close returns to Initial without entering Completed, so Completed is not raised
            // on this path.
            _stateMachine.Configure(FvcSuperSalePackSellingStateWithFastSpring.EnterKeyInstalled)
                .Permit(FvcSuperSalePackStateMachineTriggerWithFastSpring.CloseClicked, FvcSuperSalePackSellingStateWithFastSpring.Initial)
                .OnEntryFrom(WrapTriggerWithParameters(FvcSuperSalePackStateMachineTriggerWithFastSpring.EnterKeyInstalledShow), OnEnterKeyInstalledShow);

            // The trigger enum has no OK-button value, so CloseClicked is the only exit, and it
            // ends the sale.
            _stateMachine.Configure(FvcSuperSalePackSellingStateWithFastSpring.SuccessDialog)
                .Permit(FvcSuperSalePackStateMachineTriggerWithFastSpring.CloseClicked, FvcSuperSalePackSellingStateWithFastSpring.Completed)
                .OnEntry(OnSuccessDialog);

            // Transient: entry raises Completed, then fires CompletedEventFired to get back to
            // Initial.
            _stateMachine.Configure(FvcSuperSalePackSellingStateWithFastSpring.Completed)
                .Permit(FvcSuperSalePackStateMachineTriggerWithFastSpring.CompletedEventFired, FvcSuperSalePackSellingStateWithFastSpring.Initial)
                .OnEntry(OnCompleted);
        }

        /// <summary>
        /// Read and written by the library through the lambdas the constructor passes to it.
        /// </summary>
        public FvcSuperSalePackSellingStateWithFastSpring CurrentState { get; private set; }

        /// <summary>
        /// Fired as the other machines fire: a one-argument trigger carrying the params array. A
        /// trigger the state does not permit throws InvalidOperationException that lists the
        /// triggers fired since the previous failure, newest first.
        /// </summary>
        public void Fire(FvcSuperSalePackStateMachineTriggerWithFastSpring trigger, params object[] parameters)
        {
            try
            {
                _triggersStack.Push(trigger);
                // For example, in Initial, Fire(OfferFastSpringButtonClicked, offer) passes new
                // object[] { offer }, moves to OpenFastSpringUrl and raises UrlFastspringOpening
                // with that offer; a trigger fired with no parameters passes an empty array.
                _stateMachine.Fire(WrapTriggerWithParameters(trigger), (object)parameters);
            }
            catch (InvalidOperationException e)
            {
                var builder = new StringBuilder();
                builder.AppendLine(e.Message);
                builder.AppendLine("Triggers stack:");
                FvcSuperSalePackStateMachineTriggerWithFastSpring currentTrigger;
                // For example, starting from an empty history, OfferAlreadyHaveKeyClicked followed
                // by SuccessDialogShow in EnterKey fails and lists SuccessDialogShow, then
                // OfferAlreadyHaveKeyClicked.
                while (_triggersStack.TryPop(out currentTrigger))
                {
                    builder.AppendLine(currentTrigger.ToString());
                }
                throw new InvalidOperationException(builder.ToString(), e);
            }
        }

        /// <summary>
        /// Renders the configured states and transitions as DOT text via the library's UmlDotGraph.
        /// </summary>
        public string ExportToDotGraph()
        {
            return Stateless.Graph.UmlDotGraph.Format(_stateMachine.GetInfo());
        }

        /// <summary>
        /// A fresh wrapper each call is enough, since the library pairs fires with OnEntryFrom
        /// registrations by the underlying trigger value.
        /// </summary>
        private StateMachine<FvcSuperSalePackSellingStateWithFastSpring, FvcSuperSalePackStateMachineTriggerWithFastSpring>.TriggerWithParameters<object> WrapTriggerWithParameters(FvcSuperSalePackStateMachineTriggerWithFastSpring trigger)
        {
            return new StateMachine<FvcSuperSalePackSellingStateWithFastSpring, FvcSuperSalePackStateMachineTriggerWithFastSpring>.TriggerWithParameters<object>(trigger);
        }

        private void OnCompleted()
        {
            // Completed subscribers are called before CompletedEventFired is fired, both inside
            // one executor call.
            _wrapper.Execute(() =>
            {
                Completed?.Invoke();
                Fire(FvcSuperSalePackStateMachineTriggerWithFastSpring.CompletedEventFired);
            });
        }

        private void OnSuccessDialog()
        {
            _wrapper.Execute(() => SuccessDialog?.Invoke(this, EventArgs.Empty));
        }

        private void OnEnterKeyShow()
        {
            _wrapper.Execute(() => EnterKeyShow?.Invoke(this, EventArgs.Empty));
        }

        private void OnUrlFastspringOpening(object param)
        {
            // Element 0 is read during the transition, after CurrentState has already moved. An
            // empty array throws IndexOutOfRangeException and a non-IOffer throws
            // InvalidCastException, and Fire rewraps neither.
            var offer = (IOffer)((object[])param)[0];
            _wrapper.Execute(() => UrlFastspringOpening?.Invoke(this, new OfferAcceptedEventArgs(offer)));
        }

        private void OnEnterKeyTyping(object param)
        {
            // Cast, not converted: a null key goes through as null, and a non-string throws
            // InvalidCastException.
            var key = (string)((object[])param)[0];
            _wrapper.Execute(() => EnterKeyTyping?.Invoke(this, new KeyChangedEventArgs(key)));
        }

        private void OnEnterKeyAccept(object param)
        {
            var key = (string)((object[])param)[0];
            _wrapper.Execute(() => EnterKeyAccept?.Invoke(this, new KeyChangedEventArgs(key)));
        }

        private void OnEnterKeyInstalledShow(object param)
        {
            // Only EnterKeyInstalledShow from Initial enters here, so the key is that fire's first
            // parameter.
            var key = (string)((object[])param)[0];
            _wrapper.Execute(() => EnterKeyInstalled?.Invoke(this, new KeyChangedEventArgs(key)));
        }
    }
}
