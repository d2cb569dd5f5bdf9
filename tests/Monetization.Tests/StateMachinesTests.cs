/*
 * Drives the pack selling state machines trigger by trigger and checks which events they raise and
 * where they end. Each machine gets an ImmediateExecutor, and the assertions read the logged
 * events right after Fire returns, so handlers have already run by then. Helpers build the web and
 * premium machines with handlers that append to the shared _events list, while other tests attach
 * their own. The tests check the return to Initial after Completed, the message for a trigger the
 * current state does not permit, and each machine's DOT graph export.
 */
using System;
using System.Collections.Generic;
using Common.Tools;
using Monetization.Packs;
using Monetization.Packs.Downloader;
using Monetization.Packs.RemoveBrandingWithFastSpring;
using Monetization.Packs.SuperSaleWithFastSpring;
using Monetization.Packs.SuperSpeedWithFastSpring;
using Monetization.Packs.WebWithFastSpring;
using Monetization.Payments;
using Xunit;

namespace Monetization.Tests
{
    public class StateMachinesTests
    {
        /// <summary>
        /// One 10 USD permanent WebPackUnlimited offer feeds every purchase-button trigger, and
        /// events echo its product name.
        /// </summary>
        private static readonly IOffer Offer = new Offer(10, Products.WebPackUnlimited, PackType.Web, OfferType.Permanent, Currency.USD);
        /// <summary>
        /// xUnit creates a new instance per test, so this log starts empty in each test.
        /// </summary>
        private readonly List<string> _events = new List<string>();

        private WebPackStateMachineWithFastSpring WebMachine()
        {
            var machine = new WebPackStateMachineWithFastSpring(new ImmediateExecutor());
            machine.OfferShow += (s, e) => _events.Add("offer");
            machine.DiscountOfferShow += (s, e) => _events.Add("discount");
            machine.EnterKeyShow += (s, e) => _events.Add("key");
            machine.PayPalShoppingCartOpening += (s, e) => _events.Add("paypal " + e.Offer.Product);
            machine.UrlFastspringOpening += (s, e) => _events.Add("card " + e.Offer.Product);
            machine.EnterKeyTyping += (s, e) => _events.Add("typed " + e.Key);
            machine.EnterKeyAccept += (s, e) => _events.Add("accepted " + e.Key);
            machine.SuccessDialog += (s, e) => _events.Add("success");
            machine.EnterKeyInstalled += (s, e) => _events.Add("installed " + e.Key);
            // CurrentState is captured when Completed fires. The logs show "Completed" there,
            // while afterwards the machine reports Initial.
            machine.Completed += () => _events.Add("completed " + machine.CurrentState);
            return machine;
        }

        [Fact]
        public void WebFlowRunsFromOfferToCompletedAndBack()
        {
            var machine = WebMachine();

            // Trace: OfferShow logs offer. The FastSpring button with the offer logs card
            // WebPackUnlimited. UrlOpened shows the key screen. Each typing raises EnterKeyTyping
            // with its text, then accept and the success dialog follow. OK raises Completed and
            // the machine is back at Initial.
            machine.Fire(WebPackStateMachineTriggerWithFastSpring.OfferShow);
            machine.Fire(WebPackStateMachineTriggerWithFastSpring.OfferFastSpringButtonClicked, Offer);
            machine.Fire(WebPackStateMachineTriggerWithFastSpring.UrlOpened);
            machine.Fire(WebPackStateMachineTriggerWithFastSpring.EnterKeyTyping, "AB");
            machine.Fire(WebPackStateMachineTriggerWithFastSpring.EnterKeyTyping, "ABC");
            machine.Fire(WebPackStateMachineTriggerWithFastSpring.EnterKeyAccept, "ABC");
            machine.Fire(WebPackStateMachineTriggerWithFastSpring.SuccessDialogShow);
            machine.Fire(WebPackStateMachineTriggerWithFastSpring.SuccessDialogOkClicked);

            Assert.Equal(new[] { "offer", "card WebPackUnlimited", "key", "typed AB", "typed ABC", "accepted ABC", "success", "completed Completed" }, _events);
            Assert.Equal(WebPackSellingStateWithFastSpring.Initial, machine.CurrentState);
        }

        [Fact]
        public void WebDiscountBranchEndsOnItsClose()
        {
            var machine = WebMachine();

            machine.Fire(WebPackStateMachineTriggerWithFastSpring.OfferShow);
            // Closing the offer shows the discount offer, and the PayPal button works from there
            // as well.
            machine.Fire(WebPackStateMachineTriggerWithFastSpring.CloseClicked);
            machine.Fire(WebPackStateMachineTriggerWithFastSpring.OfferPayPalButtonClicked, Offer);
            machine.Fire(WebPackStateMachineTriggerWithFastSpring.UrlOpened);
            // EnterKeyGetKey raises none of the logged events. The following single CloseClicked
            // raises DiscountOfferShow and then Completed, ending at Initial.
            machine.Fire(WebPackStateMachineTriggerWithFastSpring.EnterKeyGetKey);
            machine.Fire(WebPackStateMachineTriggerWithFastSpring.CloseClicked);

            Assert.Equal(new[] { "offer", "discount", "paypal WebPackUnlimited", "key", "discount", "completed Completed" }, _events);
            Assert.Equal(WebPackSellingStateWithFastSpring.Initial, machine.CurrentState);
        }

        [Fact]
        public void InstalledKeyScreenClosesWithoutCompleting()
        {
            var machine = WebMachine();

            // The installed-key screen is reachable straight from Initial, and closing it returns
            // to Initial without raising Completed.
            machine.Fire(WebPackStateMachineTriggerWithFastSpring.EnterKeyInstalledShow, "KEY-1");
            machine.Fire(WebPackStateMachineTriggerWithFastSpring.CloseClicked);

            Assert.Equal(new[] { "installed KEY-1" }, _events);
            Assert.Equal(WebPackSellingStateWithFastSpring.Initial, machine.CurrentState);
        }

        [Fact]
        public void TriggerTheStateDoesNotPermitListsTheTriggersFired()
        {
            var machine = WebMachine();
            machine.Fire(WebPackStateMachineTriggerWithFastSpring.OfferShow);

            // UrlOpened is not permitted in Offer, so Fire throws and the state stays Offer.
            var e = Assert.Throws<InvalidOperationException>(() => machine.Fire(WebPackStateMachineTriggerWithFastSpring.UrlOpened));

            // The message lists the fired triggers newest first, the rejected one on top.
            Assert.Contains("Triggers stack:" + System.Environment.NewLine + "UrlOpened" + System.Environment.NewLine + "OfferShow", e.Message);
            Assert.Equal(WebPackSellingStateWithFastSpring.Offer, machine.CurrentState);
            // The second failure's message no longer contains OfferShow, so the recorded triggers
            // are cleared once a failure is reported.
            var next = Assert.Throws<InvalidOperationException>(() => machine.Fire(WebPackStateMachineTriggerWithFastSpring.SuccessDialogShow));
            Assert.DoesNotContain("OfferShow", next.Message);
        }

        [Fact]
        public void SuperSpeedDiscountBranchReachesTheKeyAndCompletes()
        {
            var machine = new SuperSpeedPackStateMachineWithFastSpring(new ImmediateExecutor());
            var completed = 0;
            string accepted = null;
            machine.EnterKeyAccept += (s, e) => accepted = e.Key;
            machine.Completed += () => completed++;

            // Offer, close to the discount offer, "already have key" to key entry, typing and
            // accept, then close. Completed is raised exactly once and the machine ends at
            // Initial.
            machine.Fire(SuperSpeedPackStateMachineTriggerWithFastSpring.OfferShow);
            machine.Fire(SuperSpeedPackStateMachineTriggerWithFastSpring.CloseClicked);
            machine.Fire(SuperSpeedPackStateMachineTriggerWithFastSpring.OfferAlreadyHaveKeyClicked);
            machine.Fire(SuperSpeedPackStateMachineTriggerWithFastSpring.EnterKeyTyping, "K");
            machine.Fire(SuperSpeedPackStateMachineTriggerWithFastSpring.EnterKeyAccept, "K");
            machine.Fire(SuperSpeedPackStateMachineTriggerWithFastSpring.CloseClicked);

            Assert.Equal("K", accepted);
            Assert.Equal(1, completed);
            Assert.Equal(SuperSpeedPackSellingStateWithFastSpring.Initial, machine.CurrentState);
        }

        [Fact]
        public void RemoveBrandingFlowMirrorsTheWebFlow()
        {
            // This constructor also takes the starting state, given here as Initial.
            var machine = new RemoveBrandingPackStateMachineWithFastSpring(new ImmediateExecutor(), RemoveBrandingPackSellingStateWithFastSpring.Initial);
            var shown = new List<string>();
            machine.OfferShow += (s, e) => shown.Add("offer");
            machine.DiscountOfferShow += (s, e) => shown.Add("discount");
            machine.PayPalShoppingCartOpening += (s, e) => shown.Add("paypal");
            machine.EnterKeyShow += (s, e) => shown.Add("key");
            machine.Completed += () => shown.Add("completed");

            machine.Fire(RemoveBrandingPackStateMachineTriggerWithFastSpring.OfferShow);
            machine.Fire(RemoveBrandingPackStateMachineTriggerWithFastSpring.OfferPayPalButtonClicked, Offer);
            machine.Fire(RemoveBrandingPackStateMachineTriggerWithFastSpring.UrlOpened);
            // The key screen was reached from the offer, not the discount offer. So the first
            // close leads to the discount offer and only the second close completes, giving key,
            // discount, completed.
            machine.Fire(RemoveBrandingPackStateMachineTriggerWithFastSpring.CloseClicked);
            machine.Fire(RemoveBrandingPackStateMachineTriggerWithFastSpring.CloseClicked);

            Assert.Equal(new[] { "offer", "paypal", "key", "discount", "completed" }, shown);
            Assert.Equal(RemoveBrandingPackSellingStateWithFastSpring.Initial, machine.CurrentState);
        }

        [Fact]
        public void SuperSaleCardFlowOpensTheStoreThenTheKeyScreen()
        {
            var machine = new FvcSuperSalePackStateMachineWithFastSpring(new ImmediateExecutor());
            var shown = new List<string>();
            // The handler fires UrlOpened from inside UrlFastspringOpening. The machine accepts
            // this nested Fire and moves on to the key screen before the outer Fire returns.
            machine.UrlFastspringOpening += (s, e) =>
            {
                shown.Add("card " + e.Offer.Product);
                machine.Fire(FvcSuperSalePackStateMachineTriggerWithFastSpring.UrlOpened);
            };
            machine.EnterKeyShow += (s, e) => shown.Add("key");
            machine.EnterKeyAccept += (s, e) => shown.Add("accepted " + e.Key);
            machine.SuccessDialog += (s, e) => shown.Add("success");
            machine.Completed += () => shown.Add("completed");

            // The FastSpring button is accepted straight from Initial, without a preceding
            // OfferShow.
            machine.Fire(FvcSuperSalePackStateMachineTriggerWithFastSpring.OfferFastSpringButtonClicked, Offer);
            machine.Fire(FvcSuperSalePackStateMachineTriggerWithFastSpring.EnterKeyGetKey, "K");
            machine.Fire(FvcSuperSalePackStateMachineTriggerWithFastSpring.EnterKeyTyping, "K");
            machine.Fire(FvcSuperSalePackStateMachineTriggerWithFastSpring.EnterKeyAccept, "K");
            machine.Fire(FvcSuperSalePackStateMachineTriggerWithFastSpring.SuccessDialogShow);
            // Here CloseClicked, not SuccessDialogOkClicked, closes the success dialog and still
            // completes.
            machine.Fire(FvcSuperSalePackStateMachineTriggerWithFastSpring.CloseClicked);

            Assert.Equal(new[] { "card WebPackUnlimited", "key", "accepted K", "success", "completed" }, shown);
            Assert.Equal(FvcSuperSalePackSellingStateWithFastSpring.Initial, machine.CurrentState);
        }

        [Fact]
        public void SuperSaleAlreadyHaveKeyAndInstalledKey()
        {
            var machine = new FvcSuperSalePackStateMachineWithFastSpring(new ImmediateExecutor());
            string installed = null;
            machine.EnterKeyInstalled += (s, e) => installed = e.Key;

            // Installed-key screen, close back to Initial, then "already have key" from Initial
            // leaves the machine in EnterKey. UrlOpened is not permitted there.
            machine.Fire(FvcSuperSalePackStateMachineTriggerWithFastSpring.EnterKeyInstalledShow, "KEY");
            machine.Fire(FvcSuperSalePackStateMachineTriggerWithFastSpring.CloseClicked);
            machine.Fire(FvcSuperSalePackStateMachineTriggerWithFastSpring.OfferAlreadyHaveKeyClicked);

            Assert.Equal("KEY", installed);
            Assert.Equal(FvcSuperSalePackSellingStateWithFastSpring.EnterKey, machine.CurrentState);
            Assert.Throws<InvalidOperationException>(() => machine.Fire(FvcSuperSalePackStateMachineTriggerWithFastSpring.UrlOpened));
        }

        private PremiumPackStateMachine PremiumMachine()
        {
            var machine = new PremiumPackStateMachine(new ImmediateExecutor());
            machine.BarrierShow += (s, e) => _events.Add("barrier");
            // BarrierWasShown tells whether BarrierShow came before this OfferShow.
            machine.OfferShow += (s, e) => _events.Add("offer after barrier " + e.BarrierWasShown);
            machine.DiscountOfferShow += (s, e) => _events.Add("discount");
            machine.GiftShow += (s, e) => _events.Add("gift");
            machine.UrlPayPalOpening += (s, e) => _events.Add("paypal");
            machine.Completed += () => _events.Add("completed");
            return machine;
        }

        [Fact]
        public void PremiumFlowWithoutBarrierShowsTheGiftOnTheWayOut()
        {
            var machine = PremiumMachine();

            // Without a barrier: OfferShow reports False, the first close shows the discount
            // offer, and the second close shows the gift before Completed.
            machine.Fire(PremiumPackStateMachineTrigger.OfferShow);
            machine.Fire(PremiumPackStateMachineTrigger.CloseClicked);
            machine.Fire(PremiumPackStateMachineTrigger.CloseClicked);

            Assert.Equal(new[] { "offer after barrier False", "discount", "gift", "completed" }, _events);
            Assert.Equal(PremiumPackSellingState.Initial, machine.CurrentState);
        }

        [Fact]
        public void PremiumFlowAfterTheBarrierSkipsTheGift()
        {
            var machine = PremiumMachine();

            // After the barrier, OfferShow reports True and the gift is skipped: the two closes
            // give discount, then completed. A new OfferShow afterwards reports False, so the
            // barrier flag does not outlast the run.
            machine.Fire(PremiumPackStateMachineTrigger.BarrierShow);
            machine.Fire(PremiumPackStateMachineTrigger.OfferShow);
            machine.Fire(PremiumPackStateMachineTrigger.OfferPayPalButtonClicked, Offer);
            machine.Fire(PremiumPackStateMachineTrigger.UrlOpened);
            machine.Fire(PremiumPackStateMachineTrigger.CloseClicked);
            machine.Fire(PremiumPackStateMachineTrigger.CloseClicked);
            machine.Fire(PremiumPackStateMachineTrigger.OfferShow);

            Assert.Equal(new[] { "barrier", "offer after barrier True", "paypal", "discount", "completed", "offer after barrier False" }, _events);
        }

        [Fact]
        public void EveryMachineExportsItsStatesAsDot()
        {
            // Indexes matter below: 0 is the premium machine, 1 the web machine and 4 the super
            // sale machine.
            var graphs = new IDotGraphExportable[]
            {
                PremiumMachine(), WebMachine(), new SuperSpeedPackStateMachineWithFastSpring(new ImmediateExecutor()),
                new RemoveBrandingPackStateMachineWithFastSpring(new ImmediateExecutor()), new FvcSuperSalePackStateMachineWithFastSpring(new ImmediateExecutor())
            };

            // Each export starts with "digraph", and each named state checked appears in the graph
            // of its own machine.
            Assert.All(graphs, g => Assert.StartsWith("digraph", g.ExportToDotGraph()));
            Assert.Contains("GiftStateRouter", graphs[0].ExportToDotGraph());
            Assert.Contains("EnterKeyTypingFromDiscount", graphs[1].ExportToDotGraph());
            Assert.Contains("OpenFastSpringUrl", graphs[4].ExportToDotGraph());
        }
    }
}
