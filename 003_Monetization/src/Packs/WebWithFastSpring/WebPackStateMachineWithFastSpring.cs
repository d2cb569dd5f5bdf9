/*
 * Runs the web pack selling dialogs with FastSpring and PayPal checkout as a Stateless state
 * machine whose state is kept in CurrentState. Callers send user actions through Fire, and each
 * state's entry action raises a matching event inside a delegate given to the IExecutor, so
 * subscribers can show the offer, discount offer, key form or success dialog, or open a checkout.
 * Every trigger is wrapped as a parameterized trigger whose single argument is the whole params
 * array, and handlers that need data read element 0. Declining runs Offer → DiscountOffer →
 * Completed, and Completed raises its event and fires back to Initial.
 */
using System;
using System.Collections.Concurrent;
using System.Text;
using Common.Tools;
using Monetization.Payments;
using Stateless;

namespace Monetization.Packs.WebWithFastSpring
{
	/// <summary>
	/// Closing any discount-side state ends the session at once: CloseClicked from DiscountOffer,
	/// EnterKeyFromDiscount or EnterKeyTypingFromDiscount goes straight to Completed.
	/// </summary>
	public class WebPackStateMachineWithFastSpring : IWebPackStateMachineWithFastSpring, IDotGraphExportable
	{
		/// <summary>
		/// Each trigger given to Fire is pushed here and nothing is popped on success, so the stack
		/// holds every trigger since construction or since the last refused trigger.
		/// </summary>
		private readonly ConcurrentStack<WebPackStateMachineTriggerWithFastSpring> _triggersStack
            = new ConcurrentStack<WebPackStateMachineTriggerWithFastSpring>();
	    /// <summary>
	    /// Each event below is raised inside a delegate passed to this executor's Execute, not
	    /// invoked directly from the entry action.
	    /// </summary>
	    private readonly IExecutor _wrapper;
        private readonly StateMachine<WebPackSellingStateWithFastSpring, WebPackStateMachineTriggerWithFastSpring> _stateMachine;

        public event EventHandler<OfferAcceptedEventArgs> UrlFastspringOpening;
        /// <summary>
        /// Carries the IOffer passed with OfferPayPalButtonClicked from either Offer or
        /// DiscountOffer.
        /// </summary>
        public event EventHandler<OfferAcceptedEventArgs> PayPalShoppingCartOpening;
        public event EventHandler OfferShow;
        public event EventHandler DiscountOfferShow;
        public event EventHandler EnterKeyShow;
        public event EventHandler<KeyChangedEventArgs> EnterKeyTyping;
        public event EventHandler<KeyChangedEventArgs> EnterKeyAccept;
        public event EventHandler SuccessDialog;
        public event EventHandler<KeyChangedEventArgs> EnterKeyInstalled;

        /// <summary>
        /// Raised with no arguments from Completed's entry action, in the same delegate that fires
        /// the machine back to Initial.
        /// </summary>
        public event Action Completed;

	    /// <summary>
        /// Уже объявленные состояния
        /// </summary>
        /// <param name="wrapper"></param>
        /// <param name="initial">Стартовое состояние</param>
        public WebPackStateMachineWithFastSpring(IExecutor wrapper, WebPackSellingStateWithFastSpring initial = WebPackSellingStateWithFastSpring.Initial)
		{
			// The machine stores no state itself, so this value is where it starts.
			_wrapper = wrapper;
			CurrentState = initial;

			// All state reads and writes go through CurrentState via this accessor and mutator
			// pair.
			_stateMachine = new StateMachine<WebPackSellingStateWithFastSpring, WebPackStateMachineTriggerWithFastSpring>(
				() => CurrentState,
				s => CurrentState = s);

			// A buying path traced through the configuration: OfferShow → Offer,
			// OfferAlreadyHaveKeyClicked → EnterKey, EnterKeyTyping("X") → EnterKeyTyping,
			// EnterKeyAccept("X") → EnterKeyAccept, SuccessDialogShow → SuccessDialog,
			// SuccessDialogOkClicked → Completed → Initial. EnterKeyInstalledShow needs the
			// installed key string as its first argument.
			_stateMachine.Configure(WebPackSellingStateWithFastSpring.Initial)
				.Permit(WebPackStateMachineTriggerWithFastSpring.OfferShow, WebPackSellingStateWithFastSpring.Offer)
				.Permit(WebPackStateMachineTriggerWithFastSpring.EnterKeyInstalledShow, WebPackSellingStateWithFastSpring.EnterKeyInstalled);

			// Предложение купить
			_stateMachine.Configure(WebPackSellingStateWithFastSpring.Offer)
				.Permit(WebPackStateMachineTriggerWithFastSpring.OfferPayPalButtonClicked, WebPackSellingStateWithFastSpring.OpenPayPalUrl)
				.Permit(WebPackStateMachineTriggerWithFastSpring.OfferFastSpringButtonClicked, WebPackSellingStateWithFastSpring.OpenFastSpringUrl)
				.Permit(WebPackStateMachineTriggerWithFastSpring.OfferAlreadyHaveKeyClicked, WebPackSellingStateWithFastSpring.EnterKey)
				.Permit(WebPackStateMachineTriggerWithFastSpring.CloseClicked, WebPackSellingStateWithFastSpring.DiscountOffer)
				.OnEntry(OnOfferShow);

			// Предложение купить со скидкой
			_stateMachine.Configure(WebPackSellingStateWithFastSpring.DiscountOffer)
				.Permit(WebPackStateMachineTriggerWithFastSpring.OfferPayPalButtonClicked, WebPackSellingStateWithFastSpring.OpenPayPalUrlFromDiscount)
				.Permit(WebPackStateMachineTriggerWithFastSpring.OfferFastSpringButtonClicked, WebPackSellingStateWithFastSpring.OpenFastSpringUrlFromDiscount)
				.Permit(WebPackStateMachineTriggerWithFastSpring.OfferAlreadyHaveKeyClicked, WebPackSellingStateWithFastSpring.EnterKeyFromDiscount)
				.Permit(WebPackStateMachineTriggerWithFastSpring.CloseClicked, WebPackSellingStateWithFastSpring.Completed)
				.OnEntry(OnDiscountOfferShow);

			// Открыть ссылку PayPal
			_stateMachine.Configure(WebPackSellingStateWithFastSpring.OpenPayPalUrl)
				.Permit(WebPackStateMachineTriggerWithFastSpring.UrlOpened, WebPackSellingStateWithFastSpring.EnterKey)
				.OnEntryFrom(WrapTriggerWithParameters(WebPackStateMachineTriggerWithFastSpring.OfferPayPalButtonClicked), OnPayPalShoppingCartOpening);

			// Открыть ссылку PayPal со скидкой
			_stateMachine.Configure(WebPackSellingStateWithFastSpring.OpenPayPalUrlFromDiscount)
				.Permit(WebPackStateMachineTriggerWithFastSpring.UrlOpened, WebPackSellingStateWithFastSpring.EnterKeyFromDiscount)
				.OnEntryFrom(WrapTriggerWithParameters(WebPackStateMachineTriggerWithFastSpring.OfferPayPalButtonClicked), OnPayPalShoppingCartOpening);

			// Открыть ссылку FastSpring
			_stateMachine.Configure(WebPackSellingStateWithFastSpring.OpenFastSpringUrl)
				.Permit(WebPackStateMachineTriggerWithFastSpring.UrlOpened, WebPackSellingStateWithFastSpring.EnterKey)
				.OnEntryFrom(WrapTriggerWithParameters(WebPackStateMachineTriggerWithFastSpring.OfferFastSpringButtonClicked), OnUrlFastspringOpening);

			// Открыть ссылку FastSpring со скидкой
			_stateMachine.Configure(WebPackSellingStateWithFastSpring.OpenFastSpringUrlFromDiscount)
				.Permit(WebPackStateMachineTriggerWithFastSpring.UrlOpened, WebPackSellingStateWithFastSpring.EnterKeyFromDiscount)
				.OnEntryFrom(WrapTriggerWithParameters(WebPackStateMachineTriggerWithFastSpring.OfferFastSpringButtonClicked), OnUrlFastspringOpening);

			// Форма для ввода лицензионного ключа
			_stateMachine.Configure(WebPackSellingStateWithFastSpring.EnterKey)
				.Permit(WebPackStateMachineTriggerWithFastSpring.CloseClicked, WebPackSellingStateWithFastSpring.DiscountOffer)
				.Permit(WebPackStateMachineTriggerWithFastSpring.EnterKeyTyping, WebPackSellingStateWithFastSpring.EnterKeyTyping)
                .Permit(WebPackStateMachineTriggerWithFastSpring.EnterKeyGetKey, WebPackSellingStateWithFastSpring.Offer)
				.OnEntry(OnEnterKeyShow);

			// Форма для ввода лицензионного ключа со скидкой
			_stateMachine.Configure(WebPackSellingStateWithFastSpring.EnterKeyFromDiscount)
				.Permit(WebPackStateMachineTriggerWithFastSpring.CloseClicked, WebPackSellingStateWithFastSpring.Completed)
				.Permit(WebPackStateMachineTriggerWithFastSpring.EnterKeyTyping, WebPackSellingStateWithFastSpring.EnterKeyTypingFromDiscount)
				.Permit(WebPackStateMachineTriggerWithFastSpring.EnterKeyGetKey, WebPackSellingStateWithFastSpring.DiscountOffer)
				.OnEntry(OnEnterKeyShow);

			// Состояние набора ключа
			_stateMachine.Configure(WebPackSellingStateWithFastSpring.EnterKeyTyping)
				.PermitReentry(WebPackStateMachineTriggerWithFastSpring.EnterKeyTyping)
				.Permit(WebPackStateMachineTriggerWithFastSpring.CloseClicked, WebPackSellingStateWithFastSpring.DiscountOffer)
				.Permit(WebPackStateMachineTriggerWithFastSpring.EnterKeyAccept, WebPackSellingStateWithFastSpring.EnterKeyAccept)
				.Permit(WebPackStateMachineTriggerWithFastSpring.EnterKeyGetKey, WebPackSellingStateWithFastSpring.Offer)
				.OnEntryFrom(WrapTriggerWithParameters(WebPackStateMachineTriggerWithFastSpring.EnterKeyTyping), OnEnterKeyTyping);

			// Состояние набора ключа
			_stateMachine.Configure(WebPackSellingStateWithFastSpring.EnterKeyTypingFromDiscount)
				.PermitReentry(WebPackStateMachineTriggerWithFastSpring.EnterKeyTyping)
				.Permit(WebPackStateMachineTriggerWithFastSpring.CloseClicked, WebPackSellingStateWithFastSpring.Completed)
				.Permit(WebPackStateMachineTriggerWithFastSpring.EnterKeyAccept, WebPackSellingStateWithFastSpring.EnterKeyAccept)
				.Permit(WebPackStateMachineTriggerWithFastSpring.EnterKeyGetKey, WebPackSellingStateWithFastSpring.DiscountOffer)
				.OnEntryFrom(WrapTriggerWithParameters(WebPackStateMachineTriggerWithFastSpring.EnterKeyTyping), OnEnterKeyTyping);

			// Состояние принятия ключа
			_stateMachine.Configure(WebPackSellingStateWithFastSpring.EnterKeyAccept)
				.Permit(WebPackStateMachineTriggerWithFastSpring.CloseClicked, WebPackSellingStateWithFastSpring.Completed)
				.Permit(WebPackStateMachineTriggerWithFastSpring.SuccessDialogShow, WebPackSellingStateWithFastSpring.SuccessDialog)
				.OnEntryFrom(WrapTriggerWithParameters(WebPackStateMachineTriggerWithFastSpring.EnterKeyAccept), OnEnterKeyAccept);

			// Состояние если ключ уже установлен
			_stateMachine.Configure(WebPackSellingStateWithFastSpring.EnterKeyInstalled)
				.Permit(WebPackStateMachineTriggerWithFastSpring.CloseClicked, WebPackSellingStateWithFastSpring.Initial)
				.OnEntryFrom(WrapTriggerWithParameters(WebPackStateMachineTriggerWithFastSpring.EnterKeyInstalledShow), OnEnterKeyInstalledShow);

			// Состояние если ключ уже установлен и было диалоговое окно
			_stateMachine.Configure(WebPackSellingStateWithFastSpring.SuccessDialog)
				.Permit(WebPackStateMachineTriggerWithFastSpring.CloseClicked, WebPackSellingStateWithFastSpring.Completed)
				.Permit(WebPackStateMachineTriggerWithFastSpring.SuccessDialogOkClicked, WebPackSellingStateWithFastSpring.Completed)
				.OnEntry(OnSuccessDialog);
			
			// Состояние завершения
			_stateMachine.Configure(WebPackSellingStateWithFastSpring.Completed)
				.Permit(WebPackStateMachineTriggerWithFastSpring.CompletedEventFired, WebPackSellingStateWithFastSpring.Initial)
                .OnEntry(OnCompleted);
		}

	    /// <summary>
	    /// Inside the executor it raises Completed and then fires CompletedEventFired, so the
	    /// machine reaches Initial only once the executor runs that delegate.
	    /// </summary>
	    private void OnCompleted()
	    {
            _wrapper.Execute(() =>
            {
                Completed?.Invoke();
                Fire(WebPackStateMachineTriggerWithFastSpring.CompletedEventFired);
            });
	    }

	    /// <summary>
	    /// Entered from EnterKeyAccept by SuccessDialogShow; close and OK both lead to Completed.
	    /// </summary>
	    private void OnSuccessDialog()
	    {
            _wrapper.Execute(() => SuccessDialog?.Invoke(this, EventArgs.Empty));
	    }

	    /// <summary>
	    /// Written by the Stateless mutator on each transition, apart from the starting value set
	    /// in the constructor.
	    /// </summary>
	    public WebPackSellingStateWithFastSpring CurrentState { get; private set; }

		/// <summary>
		/// Data goes in parameters: an IOffer for the PayPal and FastSpring button triggers and a
		/// string key for EnterKeyTyping, EnterKeyAccept and EnterKeyInstalledShow. For example,
		/// Fire(OfferFastSpringButtonClicked, offer) delivers object[]{offer} to
		/// OnUrlFastspringOpening.
		/// </summary>
		public void Fire(WebPackStateMachineTriggerWithFastSpring trigger, params object[] parameters)
		{
			try
			{
				// Pushed before firing so that a refused trigger heads the history in the
				// exception text.
				_triggersStack.Push(trigger);
				var triggerWithParameters = WrapTriggerWithParameters(trigger);
				// The whole params array is passed as the one argument, so OnEntryFrom handlers
				// receive object[] and take element 0.
				_stateMachine.Fire(triggerWithParameters, (object)parameters);
			}
			catch (InvalidOperationException e)
			{
				// Stateless raises InvalidOperationException for a trigger the current state does
				// not permit. The message gains the trigger history newest first, and draining the
				// stack clears it.
				var builder = new StringBuilder();
				builder.AppendLine(e.Message);
				builder.AppendLine("Triggers stack:");
				while (_triggersStack.TryPop(out WebPackStateMachineTriggerWithFastSpring item))
				{
					builder.AppendLine(item.ToString());
				}

				throw new InvalidOperationException(builder.ToString(), e);
			}
		}

		/// <summary>
		/// A new wrapper on each call that only pairs the trigger value with an object argument, so
		/// OnEntryFrom registrations and Fire calls match by trigger value.
		/// </summary>
		private StateMachine<WebPackSellingStateWithFastSpring, WebPackStateMachineTriggerWithFastSpring>.TriggerWithParameters<object> WrapTriggerWithParameters(WebPackStateMachineTriggerWithFastSpring trigger)
		{
			return new StateMachine<WebPackSellingStateWithFastSpring, WebPackStateMachineTriggerWithFastSpring>.TriggerWithParameters<object>(trigger);
		}

		/// <summary>
		/// Used by both PayPal states; element 0 must be the IOffer, and the event carries only the
		/// offer, not which state was entered.
		/// </summary>
		private void OnPayPalShoppingCartOpening(object param)
		{
			var offer = (IOffer)((object[])param)[0];

			_wrapper.Execute(() => PayPalShoppingCartOpening?.Invoke(this, new OfferAcceptedEventArgs(offer)));
		}

		/// <summary>
		/// Entered only through OfferFastSpringButtonClicked, from Offer or DiscountOffer, with the
		/// IOffer as element 0.
		/// </summary>
		private void OnUrlFastspringOpening(object param)
		{
			var offer = (IOffer)((object[]) param)[0];

			_wrapper.Execute(() => UrlFastspringOpening?.Invoke(this, new OfferAcceptedEventArgs(offer)));
		}

		/// <summary>
		/// Runs on every entry to Offer, including the return from EnterKey by EnterKeyGetKey.
		/// </summary>
		private void OnOfferShow()
		{
			_wrapper.Execute(() => OfferShow?.Invoke(this, EventArgs.Empty));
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
		/// Runs only when Initial is left by EnterKeyInstalledShow. CloseClicked returns to Initial
		/// without passing Completed, so Completed is not raised on this path.
		/// </summary>
		private void OnEnterKeyInstalledShow(object param)
		{
			var key = (string)((object[])param)[0];
			
			_wrapper.Execute(() => EnterKeyInstalled?.Invoke(this, new KeyChangedEventArgs(key)));
		}

		/// <summary>
		/// Formats the configured states, transitions and entry actions as DOT text with the
		/// Stateless UML formatter, reading the configuration without changing state.
		/// </summary>
		public string ExportToDotGraph()
		{
			return Stateless.Graph.UmlDotGraph.Format(_stateMachine.GetInfo());
		}
	}
}
