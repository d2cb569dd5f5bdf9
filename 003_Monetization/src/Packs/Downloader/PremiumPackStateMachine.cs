/*
 * Runs the premium-pack selling dialogs as a Stateless state machine. Callers send user actions in
 * through Fire, and each state's entry action raises a matching event inside a delegate handed to
 * the IExecutor, so subscribers can show the barrier, gift, offer, discount offer, key form or
 * success dialog. The state lives in CurrentState, which the machine reads and writes through the
 * accessor pair given in the constructor. Every trigger is wrapped as a one-argument parameterized
 * trigger whose argument is the whole params array, so handlers that need data take element 0. The
 * _barrierWasShow flag is set on entering Barrier and cleared on Completed, and it decides whether
 * the gift step runs; Completed announces itself and fires back to Initial.
 */
using System;
using System.Collections.Concurrent;
using System.Text;
using Common.Tools;
using Monetization.Payments;
using Stateless;

namespace Monetization.Packs.Downloader
{
	/// <summary>
	/// Events come only from entry actions, so a subscriber gets one event per entry into a state;
	/// the typing states re-enter on each EnterKeyTyping trigger and raise EnterKeyTyping every
	/// time.
	/// </summary>
	public class PremiumPackStateMachine:IPremiumPackStateMachine, IDotGraphExportable
	{
		/// <summary>
		/// Every trigger passed to Fire is pushed here, including those fired from entry actions,
		/// and nothing is popped on success. It therefore holds the history since construction or
		/// since the last refused trigger, and Fire drains it into the exception text.
		/// </summary>
		private readonly ConcurrentStack<PremiumPackStateMachineTrigger> _triggersStack 
            = new ConcurrentStack<PremiumPackStateMachineTrigger>();
        /// <summary>
        /// Each event below is raised inside a delegate passed to this executor's Execute, not
        /// invoked directly by the entry action.
        /// </summary>
        private readonly IExecutor _wrapper;
        private readonly StateMachine<PremiumPackSellingState, PremiumPackStateMachineTrigger> _stateMachine;

		/// <summary>
		/// Both URL events carry the IOffer that the caller passed as the first Fire argument with
		/// the matching button trigger.
		/// </summary>
		public event EventHandler<OfferAcceptedEventArgs> UrlFastspringOpening;
        public event EventHandler<OfferAcceptedEventArgs> UrlPayPalOpening;
        public event EventHandler BarrierShow;
		public event EventHandler GiftShow;
		public event EventHandler<OfferShownEventArgs> OfferShow;
		public event EventHandler DiscountOfferShow;
		public event EventHandler<KeyChangedEventArgs> EnterKeyTyping;
		public event EventHandler<KeyChangedEventArgs> EnterKeyAccept;
		public event EventHandler<KeyChangedEventArgs> EnterKeyInstalled;
		public event EventHandler EnterKeyShow;
		public event EventHandler SuccessDialog;
		/// <summary>
		/// Raised with no arguments from Completed's entry action, in the same delegate that then
		/// sends the machine back to Initial.
		/// </summary>
		public event Action Completed;

	    /// <summary>
        /// Уже объявленные состояния
        /// </summary>
        /// <param name="wrapper"></param>
        /// <param name="initial">Стартовое состояние</param>
        public PremiumPackStateMachine(IExecutor wrapper, PremiumPackSellingState initial = PremiumPackSellingState.Initial)
		{
			// The machine keeps no state of its own, so the value set here is its starting state.
			_wrapper = wrapper;
			CurrentState = initial;

			// The accessor and mutator route every read and write of the state through
			// CurrentState.
			_stateMachine = new StateMachine<PremiumPackSellingState, PremiumPackStateMachineTrigger>(
				() => CurrentState,
				s => CurrentState = s);

			// Initial accepts only these three triggers. EnterKeyInstalledShow must carry the
			// installed key string as its first Fire argument, because EnterKeyInstalled's entry
			// handler reads it.
			_stateMachine.Configure(PremiumPackSellingState.Initial)
				.Permit(PremiumPackStateMachineTrigger.BarrierShow, PremiumPackSellingState.Barrier)
				.Permit(PremiumPackStateMachineTrigger.OfferShow, PremiumPackSellingState.Offer)
				.Permit(PremiumPackStateMachineTrigger.EnterKeyInstalledShow, PremiumPackSellingState.EnterKeyInstalled);

			// Баннер
			_stateMachine.Configure(PremiumPackSellingState.Barrier)
				.Permit(PremiumPackStateMachineTrigger.CloseClicked, PremiumPackSellingState.GiftStateRouter)
				.Permit(PremiumPackStateMachineTrigger.OfferShow, PremiumPackSellingState.Offer)
				.OnEntry(OnBarrierShow);

			// G-Art баннер
			_stateMachine.Configure(PremiumPackSellingState.GiftStateRouter)
				.Permit(PremiumPackStateMachineTrigger.GiftShow, PremiumPackSellingState.GiftShow)
				.Permit(PremiumPackStateMachineTrigger.GiftSkip, PremiumPackSellingState.Completed)
				.OnEntry(() => _stateMachine.Fire(_barrierWasShow
					? PremiumPackStateMachineTrigger.GiftSkip
					: PremiumPackStateMachineTrigger.GiftShow));
			// GiftShow is only reached from GiftStateRouter, which fires GiftSkip when the barrier
			// was shown this session and GiftShow otherwise. For example, Barrier → CloseClicked →
			// router goes straight to Completed, while Offer → Close → DiscountOffer → Close →
			// router goes on to GiftShow and then Completed.
			_stateMachine.Configure(PremiumPackSellingState.GiftShow)
				.Permit(PremiumPackStateMachineTrigger.GiftWasShown, PremiumPackSellingState.Completed)
				.OnEntry(OnGiftShow);

			// Предложение купить
			_stateMachine.Configure(PremiumPackSellingState.Offer)
				.Permit(PremiumPackStateMachineTrigger.OfferPayPalButtonClicked, PremiumPackSellingState.OpenPayPalUrl)
				.Permit(PremiumPackStateMachineTrigger.OfferFastSpringButtonClicked, PremiumPackSellingState.OpenFastSpringUrl)
				.Permit(PremiumPackStateMachineTrigger.OfferAlreadyHaveKeyClicked, PremiumPackSellingState.EnterKey)
				.Permit(PremiumPackStateMachineTrigger.CloseClicked, PremiumPackSellingState.DiscountOffer)
				.OnEntry(OnOfferShow);

			// Предложение купить со скидкой
			_stateMachine.Configure(PremiumPackSellingState.DiscountOffer)
				.Permit(PremiumPackStateMachineTrigger.OfferPayPalButtonClicked, PremiumPackSellingState.OpenPayPalUrlFromDiscount)
				.Permit(PremiumPackStateMachineTrigger.OfferFastSpringButtonClicked, PremiumPackSellingState.OpenFastSpringUrlFromDiscount)
				.Permit(PremiumPackStateMachineTrigger.OfferAlreadyHaveKeyClicked, PremiumPackSellingState.EnterKeyFromDiscount)
				.Permit(PremiumPackStateMachineTrigger.CloseClicked, PremiumPackSellingState.GiftStateRouter)
				.OnEntry(OnDiscountOfferShow);

			// Открыть ссылку PayPal
			_stateMachine.Configure(PremiumPackSellingState.OpenPayPalUrl)
				.Permit(PremiumPackStateMachineTrigger.UrlOpened, PremiumPackSellingState.EnterKey)
				.OnEntryFrom(WrapTriggerWithParameters(PremiumPackStateMachineTrigger.OfferPayPalButtonClicked), OnUrlPayPalOpening);

			// Открыть ссылку PayPal со скидкой
			_stateMachine.Configure(PremiumPackSellingState.OpenPayPalUrlFromDiscount)
				.Permit(PremiumPackStateMachineTrigger.UrlOpened, PremiumPackSellingState.EnterKeyFromDiscount)
				.OnEntryFrom(WrapTriggerWithParameters(PremiumPackStateMachineTrigger.OfferPayPalButtonClicked), OnUrlPayPalOpening);

			// Открыть ссылку FastSpring
			_stateMachine.Configure(PremiumPackSellingState.OpenFastSpringUrl)
				.Permit(PremiumPackStateMachineTrigger.UrlOpened, PremiumPackSellingState.EnterKey)
				.OnEntryFrom(WrapTriggerWithParameters(PremiumPackStateMachineTrigger.OfferFastSpringButtonClicked), OnUrlFastspringOpening);

			// Открыть ссылку FastSpring со скидкой
			_stateMachine.Configure(PremiumPackSellingState.OpenFastSpringUrlFromDiscount)
				.Permit(PremiumPackStateMachineTrigger.UrlOpened, PremiumPackSellingState.EnterKeyFromDiscount)
				.OnEntryFrom(WrapTriggerWithParameters(PremiumPackStateMachineTrigger.OfferFastSpringButtonClicked), OnUrlFastspringOpening);

			// Форма для ввода лицензионного ключа
			_stateMachine.Configure(PremiumPackSellingState.EnterKey)
				.Permit(PremiumPackStateMachineTrigger.CloseClicked, PremiumPackSellingState.DiscountOffer)
				.Permit(PremiumPackStateMachineTrigger.EnterKeyTyping, PremiumPackSellingState.EnterKeyTyping)
				.Permit(PremiumPackStateMachineTrigger.EnterKeyGetKey, PremiumPackSellingState.Offer)
				.OnEntry(OnEnterKeyShow);

			// Форма для ввода лицензионного ключа со скидкой
			_stateMachine.Configure(PremiumPackSellingState.EnterKeyFromDiscount)
				.Permit(PremiumPackStateMachineTrigger.CloseClicked, PremiumPackSellingState.GiftStateRouter)
				.Permit(PremiumPackStateMachineTrigger.EnterKeyTyping, PremiumPackSellingState.EnterKeyTypingFromDiscount)
				.Permit(PremiumPackStateMachineTrigger.EnterKeyGetKey, PremiumPackSellingState.DiscountOffer)
				.OnEntry(OnEnterKeyShow);

			// Состояние набора ключа
			_stateMachine.Configure(PremiumPackSellingState.EnterKeyTyping)
				.PermitReentry(PremiumPackStateMachineTrigger.EnterKeyTyping)
				.Permit(PremiumPackStateMachineTrigger.CloseClicked, PremiumPackSellingState.DiscountOffer)
				.Permit(PremiumPackStateMachineTrigger.EnterKeyAccept, PremiumPackSellingState.EnterKeyAccept)
				.Permit(PremiumPackStateMachineTrigger.EnterKeyGetKey, PremiumPackSellingState.Offer)
				.OnEntryFrom(WrapTriggerWithParameters(PremiumPackStateMachineTrigger.EnterKeyTyping), OnEnterKeyTyping);

			// Состояние набора ключа
			_stateMachine.Configure(PremiumPackSellingState.EnterKeyTypingFromDiscount)
				.PermitReentry(PremiumPackStateMachineTrigger.EnterKeyTyping)
				.Permit(PremiumPackStateMachineTrigger.CloseClicked, PremiumPackSellingState.GiftStateRouter)
				.Permit(PremiumPackStateMachineTrigger.EnterKeyAccept, PremiumPackSellingState.EnterKeyAccept)
				.Permit(PremiumPackStateMachineTrigger.EnterKeyGetKey, PremiumPackSellingState.DiscountOffer)
				.OnEntryFrom(WrapTriggerWithParameters(PremiumPackStateMachineTrigger.EnterKeyTyping), OnEnterKeyTyping);

			// Состояние принятия ключа
			_stateMachine.Configure(PremiumPackSellingState.EnterKeyAccept)
				.Permit(PremiumPackStateMachineTrigger.CloseClicked, PremiumPackSellingState.Completed)
				.Permit(PremiumPackStateMachineTrigger.SuccessDialogShow, PremiumPackSellingState.SuccessDialog)
				.OnEntryFrom(WrapTriggerWithParameters(PremiumPackStateMachineTrigger.EnterKeyAccept), OnEnterKeyAccept);

			// Состояние если ключ уже установлен
			_stateMachine.Configure(PremiumPackSellingState.EnterKeyInstalled)
				.Permit(PremiumPackStateMachineTrigger.CloseClicked, PremiumPackSellingState.Initial)
				.OnEntryFrom(WrapTriggerWithParameters(PremiumPackStateMachineTrigger.EnterKeyInstalledShow), OnEnterKeyInstalledShow);

			// Состояние если ключ уже установлен и было диалоговое окно
			_stateMachine.Configure(PremiumPackSellingState.SuccessDialog)
				.Permit(PremiumPackStateMachineTrigger.CloseClicked, PremiumPackSellingState.Completed)
				.Permit(PremiumPackStateMachineTrigger.SuccessDialogOkClicked, PremiumPackSellingState.Completed)
				.OnEntry(OnSuccessDialog);

			// Состояние завершения
			_stateMachine.Configure(PremiumPackSellingState.Completed)
				.Permit(PremiumPackStateMachineTrigger.CompletedEventFired, PremiumPackSellingState.Initial)
				.OnEntry(OnCompleted);
		}

	    /// <summary>
	    /// Starts false for a new instance and is set in OnBarrierShow. Only OnCompleted clears it;
	    /// GiftStateRouter reads it, and OnOfferShow passes it to subscribers.
	    /// </summary>
	    private bool _barrierWasShow;

	    /// <summary>
	    /// Clears the barrier flag before anything else so the next session starts without it.
	    /// Then, inside the executor, it raises Completed and fires CompletedEventFired to reach
	    /// Initial, so the return to Initial happens only when the executor runs that delegate.
	    /// </summary>
	    private void OnCompleted()
	    {
	        _barrierWasShow = false;
            _wrapper.Execute(() =>
			{
				Completed?.Invoke();
				Fire(PremiumPackStateMachineTrigger.CompletedEventFired);
			});
		}

		/// <summary>
		/// Entered from EnterKeyAccept by SuccessDialogShow; both the close and OK triggers lead on
		/// to Completed.
		/// </summary>
		private void OnSuccessDialog()
		{
			_wrapper.Execute(() => SuccessDialog?.Invoke(this, EventArgs.Empty));
		}

		/// <summary>
		/// Changes through the Stateless mutator on each transition, apart from the starting value
		/// set in the constructor.
		/// </summary>
		public PremiumPackSellingState CurrentState { get; private set; }

		/// <summary>
		/// Data for handler states goes in parameters: an IOffer for the two payment-button
		/// triggers and a string key for EnterKeyTyping, EnterKeyAccept and EnterKeyInstalledShow.
		/// For example, Fire(EnterKeyTyping, "AB12") delivers object[]{"AB12"} and OnEnterKeyTyping
		/// reads element 0. Triggers with no handler can be fired with no arguments.
		/// </summary>
		public void Fire(PremiumPackStateMachineTrigger trigger, params object[] parameters)
		{
			try
			{
				// Pushed before firing so that a refused trigger appears at the top of the history
				// in the exception message.
				_triggersStack.Push(trigger);
				var triggerWithParameters = WrapTriggerWithParameters(trigger);
				// The whole params array is the single argument, so OnEntryFrom handlers receive
				// object[] and must unwrap it themselves.
				_stateMachine.Fire(triggerWithParameters, (object)parameters);
			}
			catch (InvalidOperationException e)
			{
				// Stateless raises InvalidOperationException when the current state does not
				// permit a trigger. The rethrown message appends the trigger history newest first,
				// and popping every item leaves the stack empty for later calls.
				var builder = new StringBuilder();
				builder.AppendLine(e.Message);
				builder.AppendLine("Triggers stack:");
				while (_triggersStack.TryPop(out PremiumPackStateMachineTrigger item))
				{
					builder.AppendLine(item.ToString());
				}

				throw new InvalidOperationException(builder.ToString(), e);
			}
		}

		/// <summary>
		/// Builds a new wrapper on each call. It only pairs the trigger value with an object
		/// argument, so the wrappers given to OnEntryFrom and those built in Fire match by trigger
		/// value.
		/// </summary>
		private StateMachine<PremiumPackSellingState, PremiumPackStateMachineTrigger>.TriggerWithParameters<object> WrapTriggerWithParameters(PremiumPackStateMachineTrigger trigger)
		{
			return new StateMachine<PremiumPackSellingState, PremiumPackStateMachineTrigger>.TriggerWithParameters<object>(trigger);
		}

		/// <summary>
		/// Entered only through OfferFastSpringButtonClicked, from Offer or DiscountOffer. Element
		/// 0 of the params array must be the IOffer.
		/// </summary>
		private void OnUrlFastspringOpening(object param)
		{
			var offer = (IOffer)((object[])param)[0];

			_wrapper.Execute(() => UrlFastspringOpening?.Invoke(this, new OfferAcceptedEventArgs(offer)));
		}

		/// <summary>
		/// Shared by OpenPayPalUrl and OpenPayPalUrlFromDiscount; the event carries only the offer,
		/// not which of the two states was entered.
		/// </summary>
		private void OnUrlPayPalOpening(object param)
		{
			var offer = (IOffer)((object[])param)[0];

			_wrapper.Execute(() => UrlPayPalOpening?.Invoke(this, new OfferAcceptedEventArgs(offer)));
		}

		private void OnBarrierShow()
		{
            // Set before the event is handed on, so the flag is already true for a following
            // OfferShow or for the gift router after CloseClicked.
            _barrierWasShow = true;
			_wrapper.Execute(() => BarrierShow?.Invoke(this, EventArgs.Empty));
		}

		/// <summary>
		/// Hands GiftShow to the executor and then fires GiftWasShown at once, so GiftShow never
		/// waits for user input and moves straight on to Completed.
		/// </summary>
		private void OnGiftShow()
		{
			_wrapper.Execute(() => GiftShow?.Invoke(this, EventArgs.Empty));
			Fire(PremiumPackStateMachineTrigger.GiftWasShown);
		}

		/// <summary>
		/// Tells subscribers whether this offer follows the barrier in the current session.
		/// </summary>
		private void OnOfferShow()
		{
			_wrapper.Execute(() => OfferShow?.Invoke(this, new OfferShownEventArgs(_barrierWasShow)));
		}

		private void OnDiscountOfferShow()
		{
			_wrapper.Execute(() => DiscountOfferShow?.Invoke(this, EventArgs.Empty));
		}

		private void OnEnterKeyShow()
		{
			_wrapper.Execute(() => EnterKeyShow?.Invoke(this, EventArgs.Empty));
		}

		/// <summary>
		/// Runs on every EnterKeyTyping trigger, including re-entry into the same typing state,
		/// with the typed key string as element 0.
		/// </summary>
		private void OnEnterKeyTyping(object param)
		{
			var key = (string)((object[]) param)[0];
			
			_wrapper.Execute(() => EnterKeyTyping?.Invoke(this, new KeyChangedEventArgs(key)));
		}

		/// <summary>
		/// Both typing states lead here on EnterKeyAccept; element 0 is the key to accept.
		/// </summary>
		private void OnEnterKeyAccept(object param)
		{
			var key = (string)((object[]) param)[0];

			_wrapper.Execute(() => EnterKeyAccept?.Invoke(this, new KeyChangedEventArgs(key)));
		}

		/// <summary>
		/// Runs only when Initial is left by EnterKeyInstalledShow. Closing returns to Initial
		/// without passing Completed, so Completed is not raised on this path.
		/// </summary>
		private void OnEnterKeyInstalledShow(object param)
		{
			var key = (string)((object[])param)[0];
			
			_wrapper.Execute(() => EnterKeyInstalled?.Invoke(this, new KeyChangedEventArgs(key)));
		}

		/// <summary>
		/// Formats the configured states, transitions and entry actions as DOT text with the
		/// Stateless UML formatter; it reads the configuration only and does not change the state.
		/// </summary>
		public string ExportToDotGraph()
		{
			return Stateless.Graph.UmlDotGraph.Format(_stateMachine.GetInfo());
		}
	}
}
