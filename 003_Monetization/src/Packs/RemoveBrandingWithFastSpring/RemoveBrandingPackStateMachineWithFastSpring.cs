/*
 * Runs the remove branding purchase screens as a Stateless machine whose state lives in
 * CurrentState. Callers report each user action through Fire, which sends the trigger as a
 * one-argument trigger carrying the params array. Entering a state runs its entry action, which
 * unpacks element 0 where a value is needed and raises the matching public event through the
 * IExecutor. Plain and FromDiscount states form two parallel tracks, so checkout and key entry
 * remember whether the discounted offer is already up. A rejected trigger is rethrown with the
 * recorded trigger history.
 */
using System;
using System.Collections.Concurrent;
using System.Text;
using Common.Tools;
using Monetization.Payments;
using Stateless;

namespace Monetization.Packs.RemoveBrandingWithFastSpring
{
    /// <summary>
    /// Sells the remove branding pack with the flow of the web pack: full offer, then a discounted
    /// offer on the first close, key entry and success. Entering Completed raises Completed and
    /// returns to Initial.
    /// </summary>
    public class RemoveBrandingPackStateMachineWithFastSpring : IRemoveBrandingPackStateMachineWithFastSpring, IDotGraphExportable
    {
        /// <summary>
        /// The constructor hands this property's getter and setter to the library, so every
        /// transition writes here and reading it gives the live state.
        /// </summary>
        public RemoveBrandingPackSellingStateWithFastSpring CurrentState { get; private set; }

        /// <summary>
        /// Fire pushes every trigger here and only a failed fire drains it, so the history runs
        /// from the previous failure to the failing trigger.
        /// </summary>
        private readonly ConcurrentStack<RemoveBrandingPackStateMachineTriggerWithFastSpring> _triggersStack = new ConcurrentStack<RemoveBrandingPackStateMachineTriggerWithFastSpring>();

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
        /// Every public event is raised inside this executor's Execute, not directly in the entry
        /// action.
        /// </summary>
        private readonly IExecutor _wrapper;
        private readonly StateMachine<RemoveBrandingPackSellingStateWithFastSpring, RemoveBrandingPackStateMachineTriggerWithFastSpring> _stateMachine;

        /// <summary>
        /// A caller may start in any state; no entry action runs at construction, so no event is
        /// raised until the first permitted Fire.
        /// </summary>
        public RemoveBrandingPackStateMachineWithFastSpring(IExecutor wrapper, RemoveBrandingPackSellingStateWithFastSpring initial = RemoveBrandingPackSellingStateWithFastSpring.Initial)
        {
            _wrapper = wrapper;

            CurrentState = initial;
            _stateMachine = new StateMachine<RemoveBrandingPackSellingStateWithFastSpring, RemoveBrandingPackStateMachineTriggerWithFastSpring>(() => CurrentState, s => CurrentState = s);

            // Initial raises nothing on entry. OfferShow starts a sale, while
            // EnterKeyInstalledShow opens the installed-key screen without any offer.
            _stateMachine.Configure(RemoveBrandingPackSellingStateWithFastSpring.Initial)
                .Permit(RemoveBrandingPackStateMachineTriggerWithFastSpring.OfferShow, RemoveBrandingPackSellingStateWithFastSpring.Offer)
                .Permit(RemoveBrandingPackStateMachineTriggerWithFastSpring.EnterKeyInstalledShow, RemoveBrandingPackSellingStateWithFastSpring.EnterKeyInstalled);

            // Entry raises OfferShow, also when coming back via EnterKeyGetKey. A close moves on
            // to the discount: for example, Initial goes by OfferShow to Offer, by CloseClicked to
            // DiscountOffer, and by a second CloseClicked to Completed, so the second close
            // finishes.
            _stateMachine.Configure(RemoveBrandingPackSellingStateWithFastSpring.Offer)
                .Permit(RemoveBrandingPackStateMachineTriggerWithFastSpring.OfferPayPalButtonClicked, RemoveBrandingPackSellingStateWithFastSpring.OpenPayPalUrl)
                .Permit(RemoveBrandingPackStateMachineTriggerWithFastSpring.OfferFastSpringButtonClicked, RemoveBrandingPackSellingStateWithFastSpring.OpenFastSpringUrl)
                .Permit(RemoveBrandingPackStateMachineTriggerWithFastSpring.OfferAlreadyHaveKeyClicked, RemoveBrandingPackSellingStateWithFastSpring.EnterKey)
                .Permit(RemoveBrandingPackStateMachineTriggerWithFastSpring.CloseClicked, RemoveBrandingPackSellingStateWithFastSpring.DiscountOffer)
                .OnEntry(OnOfferShow);

            // Same buttons as Offer, but every target is a FromDiscount state, so later closes end
            // the sale rather than showing the discount again. Entry raises DiscountOfferShow.
            _stateMachine.Configure(RemoveBrandingPackSellingStateWithFastSpring.DiscountOffer)
                .Permit(RemoveBrandingPackStateMachineTriggerWithFastSpring.OfferPayPalButtonClicked, RemoveBrandingPackSellingStateWithFastSpring.OpenPayPalUrlFromDiscount)
                .Permit(RemoveBrandingPackStateMachineTriggerWithFastSpring.OfferFastSpringButtonClicked, RemoveBrandingPackSellingStateWithFastSpring.OpenFastSpringUrlFromDiscount)
                .Permit(RemoveBrandingPackStateMachineTriggerWithFastSpring.OfferAlreadyHaveKeyClicked, RemoveBrandingPackSellingStateWithFastSpring.EnterKeyFromDiscount)
                .Permit(RemoveBrandingPackStateMachineTriggerWithFastSpring.CloseClicked, RemoveBrandingPackSellingStateWithFastSpring.Completed)
                .OnEntry(OnDiscountOfferShow);

            // Entered only by OfferPayPalButtonClicked, whose first parameter must be the IOffer
            // for PayPalShoppingCartOpening; UrlOpened then moves to key entry. The FromDiscount
            // twin below differs only in landing on EnterKeyFromDiscount.
            _stateMachine.Configure(RemoveBrandingPackSellingStateWithFastSpring.OpenPayPalUrl)
                .Permit(RemoveBrandingPackStateMachineTriggerWithFastSpring.UrlOpened, RemoveBrandingPackSellingStateWithFastSpring.EnterKey)
                .OnEntryFrom(WrapTriggerWithParameters(RemoveBrandingPackStateMachineTriggerWithFastSpring.OfferPayPalButtonClicked), OnPayPalShoppingCartOpening);

            _stateMachine.Configure(RemoveBrandingPackSellingStateWithFastSpring.OpenPayPalUrlFromDiscount)
                .Permit(RemoveBrandingPackStateMachineTriggerWithFastSpring.UrlOpened, RemoveBrandingPackSellingStateWithFastSpring.EnterKeyFromDiscount)
                .OnEntryFrom(WrapTriggerWithParameters(RemoveBrandingPackStateMachineTriggerWithFastSpring.OfferPayPalButtonClicked), OnPayPalShoppingCartOpening);

            // The card checkout pair mirrors the PayPal pair but raises UrlFastspringOpening.
            _stateMachine.Configure(RemoveBrandingPackSellingStateWithFastSpring.OpenFastSpringUrl)
                .Permit(RemoveBrandingPackStateMachineTriggerWithFastSpring.UrlOpened, RemoveBrandingPackSellingStateWithFastSpring.EnterKey)
                .OnEntryFrom(WrapTriggerWithParameters(RemoveBrandingPackStateMachineTriggerWithFastSpring.OfferFastSpringButtonClicked), OnUrlFastspringOpening);

            _stateMachine.Configure(RemoveBrandingPackSellingStateWithFastSpring.OpenFastSpringUrlFromDiscount)
                .Permit(RemoveBrandingPackStateMachineTriggerWithFastSpring.UrlOpened, RemoveBrandingPackSellingStateWithFastSpring.EnterKeyFromDiscount)
                .OnEntryFrom(WrapTriggerWithParameters(RemoveBrandingPackStateMachineTriggerWithFastSpring.OfferFastSpringButtonClicked), OnUrlFastspringOpening);

            // Reached from the offer's key button or after a checkout URL opens; entry raises
            // EnterKeyShow. EnterKeyGetKey returns to the full Offer, and a close falls back to
            // DiscountOffer.
            _stateMachine.Configure(RemoveBrandingPackSellingStateWithFastSpring.EnterKey)
                .Permit(RemoveBrandingPackStateMachineTriggerWithFastSpring.CloseClicked, RemoveBrandingPackSellingStateWithFastSpring.DiscountOffer)
                .Permit(RemoveBrandingPackStateMachineTriggerWithFastSpring.EnterKeyTyping, RemoveBrandingPackSellingStateWithFastSpring.EnterKeyTyping)
                .Permit(RemoveBrandingPackStateMachineTriggerWithFastSpring.EnterKeyGetKey, RemoveBrandingPackSellingStateWithFastSpring.Offer)
                .OnEntry(OnEnterKeyShow);

            // Discount-track key screen: EnterKeyGetKey returns to DiscountOffer, and a close goes
            // straight to Completed.
            _stateMachine.Configure(RemoveBrandingPackSellingStateWithFastSpring.EnterKeyFromDiscount)
                .Permit(RemoveBrandingPackStateMachineTriggerWithFastSpring.CloseClicked, RemoveBrandingPackSellingStateWithFastSpring.Completed)
                .Permit(RemoveBrandingPackStateMachineTriggerWithFastSpring.EnterKeyTyping, RemoveBrandingPackSellingStateWithFastSpring.EnterKeyTypingFromDiscount)
                .Permit(RemoveBrandingPackStateMachineTriggerWithFastSpring.EnterKeyGetKey, RemoveBrandingPackSellingStateWithFastSpring.DiscountOffer)
                .OnEntry(OnEnterKeyShow);

            // Each EnterKeyTyping fire re-enters this state and reruns the entry action, so
            // EnterKeyTyping is raised once per fire with that fire's first parameter; for
            // example, fires with a, ab and abc raise three events with those keys.
            _stateMachine.Configure(RemoveBrandingPackSellingStateWithFastSpring.EnterKeyTyping)
                .PermitReentry(RemoveBrandingPackStateMachineTriggerWithFastSpring.EnterKeyTyping)
                .Permit(RemoveBrandingPackStateMachineTriggerWithFastSpring.CloseClicked, RemoveBrandingPackSellingStateWithFastSpring.DiscountOffer)
                .Permit(RemoveBrandingPackStateMachineTriggerWithFastSpring.EnterKeyAccept, RemoveBrandingPackSellingStateWithFastSpring.EnterKeyAccept)
                .Permit(RemoveBrandingPackStateMachineTriggerWithFastSpring.EnterKeyGetKey, RemoveBrandingPackSellingStateWithFastSpring.Offer)
                .OnEntryFrom(WrapTriggerWithParameters(RemoveBrandingPackStateMachineTriggerWithFastSpring.EnterKeyTyping), OnEnterKeyTyping);

            // Discount-track twin; it leads to the same EnterKeyAccept state, so once a key is
            // accepted both tracks merge and a close always finishes.
            _stateMachine.Configure(RemoveBrandingPackSellingStateWithFastSpring.EnterKeyTypingFromDiscount)
                .PermitReentry(RemoveBrandingPackStateMachineTriggerWithFastSpring.EnterKeyTyping)
                .Permit(RemoveBrandingPackStateMachineTriggerWithFastSpring.CloseClicked, RemoveBrandingPackSellingStateWithFastSpring.Completed)
                .Permit(RemoveBrandingPackStateMachineTriggerWithFastSpring.EnterKeyAccept, RemoveBrandingPackSellingStateWithFastSpring.EnterKeyAccept)
                .Permit(RemoveBrandingPackStateMachineTriggerWithFastSpring.EnterKeyGetKey, RemoveBrandingPackSellingStateWithFastSpring.DiscountOffer)
                .OnEntryFrom(WrapTriggerWithParameters(RemoveBrandingPackStateMachineTriggerWithFastSpring.EnterKeyTyping), OnEnterKeyTyping);

            // Entry raises EnterKeyAccept with the accept trigger's key; SuccessDialogShow leads
            // to the success screen, and a close ends the sale.
            _stateMachine.Configure(RemoveBrandingPackSellingStateWithFastSpring.EnterKeyAccept)
                .Permit(RemoveBrandingPackStateMachineTriggerWithFastSpring.CloseClicked, RemoveBrandingPackSellingStateWithFastSpring.Completed)
                .Permit(RemoveBrandingPackStateMachineTriggerWithFastSpring.SuccessDialogShow, RemoveBrandingPackSellingStateWithFastSpring.SuccessDialog)
                .OnEntryFrom(WrapTriggerWithParameters(RemoveBrandingPackStateMachineTriggerWithFastSpring.EnterKeyAccept), OnEnterKeyAccept);

            // Reached only from Initial; its close returns to Initial directly, so Completed is
            // neither entered nor raised on this path.
            _stateMachine.Configure(RemoveBrandingPackSellingStateWithFastSpring.EnterKeyInstalled)
                .Permit(RemoveBrandingPackStateMachineTriggerWithFastSpring.CloseClicked, RemoveBrandingPackSellingStateWithFastSpring.Initial)
                .OnEntryFrom(WrapTriggerWithParameters(RemoveBrandingPackStateMachineTriggerWithFastSpring.EnterKeyInstalledShow), OnEnterKeyInstalledShow);

            _stateMachine.Configure(RemoveBrandingPackSellingStateWithFastSpring.SuccessDialog)
                .Permit(RemoveBrandingPackStateMachineTriggerWithFastSpring.CloseClicked, RemoveBrandingPackSellingStateWithFastSpring.Completed)
                .Permit(RemoveBrandingPackStateMachineTriggerWithFastSpring.SuccessDialogOkClicked, RemoveBrandingPackSellingStateWithFastSpring.Completed)
                .OnEntry(OnSuccessDialog);

            // Transient: the entry action raises Completed and then fires CompletedEventFired, the
            // only trigger accepted here, to get back to Initial.
            _stateMachine.Configure(RemoveBrandingPackSellingStateWithFastSpring.Completed)
                .Permit(RemoveBrandingPackStateMachineTriggerWithFastSpring.CompletedEventFired, RemoveBrandingPackSellingStateWithFastSpring.Initial)
                .OnEntry(OnCompleted);
        }

        private void OnCompleted()
        {
            // Completed subscribers are called before CompletedEventFired is fired, both within
            // one executor call.
            _wrapper.Execute(() =>
            {
                Completed?.Invoke();
                Fire(RemoveBrandingPackStateMachineTriggerWithFastSpring.CompletedEventFired);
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
        /// Any InvalidOperationException from the library fire, including the one for a trigger the
        /// current state does not permit, is rethrown with the trigger history as its message and
        /// the original as the inner exception.
        /// </summary>
        public void Fire(RemoveBrandingPackStateMachineTriggerWithFastSpring trigger, params object[] parameters)
        {
            try
            {
                _triggersStack.Push(trigger);
                var triggerWithParameters = WrapTriggerWithParameters(trigger);
                // The cast makes the whole array the single argument. For example,
                // Fire(OfferPayPalButtonClicked, offer) in Offer passes new object[] { offer },
                // enters OpenPayPalUrl and raises PayPalShoppingCartOpening with that offer. A
                // fire without parameters passes an empty array, which only entry actions reading
                // element 0 notice.
                _stateMachine.Fire(triggerWithParameters, (object)parameters);
            }
            catch (InvalidOperationException e)
            {
                var builder = new StringBuilder();
                builder.AppendLine(e.Message);
                builder.AppendLine("Triggers stack:");
                RemoveBrandingPackStateMachineTriggerWithFastSpring currentTrigger;
                // Draining pops newest first. For example, OfferShow, then CloseClicked, then
                // UrlOpened fired in DiscountOffer lists UrlOpened, CloseClicked, OfferShow, and
                // the next failure starts from an empty history.
                while (_triggersStack.TryPop(out currentTrigger))
                {
                    builder.AppendLine(currentTrigger.ToString());
                }
                throw new InvalidOperationException(builder.ToString(), e);
            }
        }

        /// <summary>
        /// A new wrapper per call works because the library pairs fires and OnEntryFrom
        /// registrations by the underlying trigger value.
        /// </summary>
        private StateMachine<RemoveBrandingPackSellingStateWithFastSpring, RemoveBrandingPackStateMachineTriggerWithFastSpring>.TriggerWithParameters<object> WrapTriggerWithParameters(RemoveBrandingPackStateMachineTriggerWithFastSpring trigger)
        {
            return new StateMachine<RemoveBrandingPackSellingStateWithFastSpring, RemoveBrandingPackStateMachineTriggerWithFastSpring>.TriggerWithParameters<object>(trigger);
        }

        private void OnUrlFastspringOpening(object param)
        {
            // Element 0 is read before Execute, during the transition and after CurrentState has
            // already changed. An empty array throws IndexOutOfRangeException and a non-IOffer
            // throws InvalidCastException, which Fire passes through unwrapped.
            var offer = (IOffer)((object[])param)[0];
            _wrapper.Execute(() =>
            {
                this.UrlFastspringOpening?.Invoke(this, new OfferAcceptedEventArgs(offer));
            });
        }

        private void OnPayPalShoppingCartOpening(object param)
        {
            var offer = (IOffer)((object[])param)[0];
            _wrapper.Execute(() =>
            {
                this.PayPalShoppingCartOpening?.Invoke(this, new OfferAcceptedEventArgs(offer));
            });
        }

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
            // A cast, not a conversion: a null key passes through as null, and a non-string
            // parameter throws InvalidCastException.
            var key = (string)((object[])param)[0];
            _wrapper.Execute(() =>
            {
                this.EnterKeyTyping?.Invoke(this, new KeyChangedEventArgs(key));
            });
        }

        private void OnEnterKeyAccept(object param)
        {
            var key = (string)((object[])param)[0];
            _wrapper.Execute(() =>
            {
                this.EnterKeyAccept?.Invoke(this, new KeyChangedEventArgs(key));
            });
        }

        private void OnEnterKeyInstalledShow(object param)
        {
            // Only EnterKeyInstalledShow from Initial enters here, so the key is that fire's first
            // parameter.
            var key = (string)((object[])param)[0];
            _wrapper.Execute(() =>
            {
                this.EnterKeyInstalled?.Invoke(this, new KeyChangedEventArgs(key));
            });
        }

        /// <summary>
        /// Renders the configured states and transitions as DOT text through the library's
        /// UmlDotGraph.
        /// </summary>
        public string ExportToDotGraph()
        {
            return Stateless.Graph.UmlDotGraph.Format(_stateMachine.GetInfo());
        }
    }
}
