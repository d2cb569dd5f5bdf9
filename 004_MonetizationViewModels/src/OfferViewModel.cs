/*
 * Presents a fixed set of offers with distinct types and tracks which one is selected. It picks a
 * two- or three-price layout from the offer count, and one or two payment buttons from the first
 * offer's pack and the active split test groups. Selecting through SelectedOfferType refreshes the
 * description texts and then the selection; while the return split test is enabled, the texts are
 * set once in the constructor instead. Payment commands mark the screen busy and pass the selected
 * offer to subscribers, who carry out the payment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Common.Commands;
using Monetization.Model;
using Monetization.Payments;
using Monetization.Services.TextProviders.PackFeatures;
using Monetization.Services.TextProviders.PackForms;
using SplitTesting;
using SplitTesting.Tests;

namespace Monetization.ViewModels
{
    /// <summary>
    /// View model for the price offer screen. Offers are fixed at construction, and the selection
    /// resets to the lifetime offer, where there is one, each time the screen becomes visible.
    /// </summary>
    public class OfferViewModel : ViewModelBase, IOfferViewModel
    {
        private List<string> _packFeatures;
        private bool _isVisible;
        private bool _isBusy;
        private string _additionalDescriptionLabelText;
        private string _descriptionLabelText;

        private readonly IPackFormsTextProvider _formsTextProvider;
        public event Action<IOffer> OnPayPalButtonClicked;
        public event Action<IOffer> OnPayWithCardButtonClicked;
        public event Action OnAlreadyHaveKeyButtonClicked;


        /// <summary>
        /// Two buttons by default; the constructor may switch it to one, after which it cannot
        /// change.
        /// </summary>
        public PaymentButtonCountsVariants PaymentButtonCountsVariant { get; } = PaymentButtonCountsVariants.TwoButtons;
                                               
        public OfferViewModel(IEnumerable<IOffer> offers, IPackFormsTextProvider formsTextProvider, IPackFeaturesTextProvider featuresTextProvider) 
        {
            _formsTextProvider = formsTextProvider;
            if (offers == null)
            {
                throw new ArgumentNullException("offers");
            }

            // Reuses an array as given, otherwise enumerates the source once, so later passes over
            // Offers do not re-run a lazy query.
            IOffer[] offerArray = offers as IOffer[] ?? offers.ToArray();
            // Types must be unique because selection looks an offer up by type with First; with
            // two Month offers, for example, the second could never be selected, so such input is
            // rejected here.
            if (offerArray.Length != offerArray.Select(o => o.Type).Distinct().Count())
            {
                throw new ArgumentException("Offers should have distinct types");
            }
            // Exactly three offers give the three-price layout; any other count, zero included,
            // falls back to two prices.
            OfferPricesViewType = offerArray.Length == 3 ? OfferPricesViewType.ThreePrices : OfferPricesViewType.TwoPrices;
            if (SplitTests.WasAdded<FastSpringReturnSplitTest>() &&
                SplitTests.GetSplitTestGroupFor<FastSpringReturnSplitTest>() == FastSpringReturnSplitTest.Groups.Enabled)
            {
                // In the enabled group these texts are final, because UpdateDescriptionTexts
                // returns early there and never overwrites them.
                DescriptionLabelText = formsTextProvider.PurchaseBodyDescriptionText;
                AdditionalDescriptionLabelText = formsTextProvider.PurchaseBodyAdditionalDescriptionText;
            }

            Offers = offerArray;
            // May be null here. IsVisible = true below then selects the first offer, and with no
            // offers leaves the selection null.
            SelectedOffer = Offers.FirstOrDefault(o => IsLifetime(o.Type));
            PayPalButtonText = formsTextProvider.PayPalButtonText;
            PayWithCardButtonText = formsTextProvider.PayWithCardButtonText;

            ExtraFeaturesTitleLabelText = featuresTextProvider.ExtraFeaturesTitle;
            PackFeatures = featuresTextProvider.PackFeatures;
            TitleLabelText = formsTextProvider.PurchaseBodyTopText;
            // Decided from the first offer's pack only; with no offers the pack is null and two
            // buttons remain.
            if (IsNeedToShowSingleBuyButton(Offers.FirstOrDefault()?.Pack))
            {
                PaymentButtonCountsVariant = PaymentButtonCountsVariants.OneButton;
            }

            IsFSExperimentEnabled = SplitTests.WasAdded<FastSpringReturnSplitTest>() &&
                SplitTests.GetSplitTestGroupFor<FastSpringReturnSplitTest>() == FastSpringReturnSplitTest.Groups.Enabled;

            // Comes last because showing the screen selects an offer and fills the descriptions
            // from the providers and Offers set above.
            IsVisible = true;
        }
        
        /// <summary>
        /// A new command is built on every read rather than cached.
        /// </summary>
        public ICommand PayPalCommand
        {
            get { return new DelegateCommand(PayPalCommandExecute); }
        }
        public ICommand PayWithCardCommand
        {
            get { return new DelegateCommand(PayWithCardCommandExecute); }
        }
        public ICommand AlreadyHaveKeyCommand
        {
            get { return new DelegateCommand(AlreadyHaveKeyCommandExecute); }
        }
        
        public OfferPricesViewType OfferPricesViewType { get; }

        public bool IsFSExperimentEnabled { get; }

        public string TitleLabelText { get; }
        public string TimerElapsedLabel { get; set; }
        /// <summary>
        /// The private setters raise no notification; UpdateDescriptionTexts raises both names once
        /// both texts are set.
        /// </summary>
        public string DescriptionLabelText
        {
            get { return _descriptionLabelText; }
            private set { _descriptionLabelText = value; }
        }
        public string AdditionalDescriptionLabelText
        {
            get { return _additionalDescriptionLabelText; }
            private set { _additionalDescriptionLabelText = value; }
        }
        public string ExtraFeaturesTitleLabelText { get; }
        public string PayPalButtonText { get; }
        public string PayWithCardButtonText { get; }
        
        public IEnumerable<IOffer> Offers { get; }
        public IOffer SelectedOffer { get; private set; }
        /// <summary>
        /// Reading the type needs a selected offer; with an empty offer list SelectedOffer stays
        /// null.
        /// </summary>
        public OfferType SelectedOfferType
        {
            get { return SelectedOffer.Type; }
            set
            {
                // Descriptions change before the lookup, and SelectOffer throws for a type that no
                // offer has.
                UpdateDescriptionTexts(value);
                SelectOffer(value);
            }
        }
        public bool IsVisible
        {
            get { return _isVisible; }
            set
            {
                _isVisible = value;
                if (_isVisible)
                {
                    // Showing always resets the selection to the lifetime offer, or to the first
                    // offer when there is none; with no offers nothing is selected. Hiding clears
                    // IsBusy, so a reopened screen does not keep the busy state from an earlier
                    // payment click.
                    var offer = Offers.FirstOrDefault(o => IsLifetime(o.Type)) ?? Offers.FirstOrDefault();
                    if (offer != null)
                    {
                        SelectedOfferType = offer.Type;
                    }
                }
                if (!_isVisible)
                {
                    IsBusy = false;
                }
                OnPropertyChanged("IsVisible");
                OnPropertyChanged("OfferPricesViewType");
            }
        }
        public bool IsBusy
        {
            get { return _isBusy; }
            set
            {
                _isBusy = value;
                OnPropertyChanged("IsBusy");
            }
        }

        /// <summary>
        /// Recomputed on each read; the PackFeatures setter raises this name too, so assigning a
        /// new list updates both.
        /// </summary>
        public bool IsPackFeaturesVisible => PackFeatures != null && PackFeatures.Count > 0;

        public List<string> PackFeatures
        {
            get { return _packFeatures; }
            set
            {
                _packFeatures = value;
                OnPropertyChanged("PackFeatures");
                OnPropertyChanged("IsPackFeaturesVisible");
            }
        }

        private void PayPalCommandExecute()
        {
            // Busy is set before subscribers run and is cleared only when the screen is hidden;
            // with no offers the event receives null.
            IsBusy = true;
            OnPayPalButtonClicked?.Invoke(SelectedOffer);
        }

        private void PayWithCardCommandExecute()
        {
            IsBusy = true;
            OnPayWithCardButtonClicked?.Invoke(SelectedOffer);
        }

        private void AlreadyHaveKeyCommandExecute()
        {
            OnAlreadyHaveKeyButtonClicked?.Invoke();
        }

        private void SelectOffer(OfferType offerType)
        {
            SelectedOffer = Offers.First(o => o.Type == offerType);
            OnPropertyChanged("SelectedOfferType");
            OnPropertyChanged("SelectedOffer");
        }

        /// <summary>
        /// The listed packs get opposite answers in the two branches. With the return test off they
        /// get one button and every other pack gets two. With it on they get two and the rest get
        /// one, unless the checkout popup test is also enabled, which gives one button for every
        /// pack. Example: WinterPack gives true with the return test off and false with it on and
        /// the popup test off.
        /// </summary>
        private bool IsNeedToShowSingleBuyButton(PackType? packType)
        {
            if (!packType.HasValue)
            {
                return false;
            }

            if (SplitTests.WasAdded<FastSpringReturnSplitTest>() &&
                SplitTests.GetSplitTestGroupFor<FastSpringReturnSplitTest>() == FastSpringReturnSplitTest.Groups.Enabled)
            {
                if (SplitTests.WasAdded<FastSpringCheckoutPopupAgainSplitTest>() &&
                    SplitTests.GetSplitTestGroupFor<FastSpringCheckoutPopupAgainSplitTest>() ==
                    FastSpringCheckoutPopupAgainSplitTest.Groups.Enabled)
                {
                    return true;
                }

                switch (packType)
                {
                    case PackType.OnlyOnePack:
                    case PackType.TwoByOne:
                    case PackType.WinterPack:
                    case PackType.DownloaderAudio:
                    case PackType.DownloaderAudioVideo:
                    case PackType.DownloaderAudioVideoOptimizedForApple:
                    case PackType.DownloaderAuido:
                    case PackType.DownloaderAuidoVideo:
                    case PackType.SpecialOffer:
                        return false;
                }
                return true;
            }

            switch (packType)
            {
                case PackType.OnlyOnePack:
                case PackType.TwoByOne:
                case PackType.WinterPack:
                case PackType.DownloaderAudio:
                case PackType.DownloaderAudioVideo:
                case PackType.DownloaderAudioVideoOptimizedForApple:
                case PackType.DownloaderAuido:
                case PackType.DownloaderAuidoVideo:
                case PackType.SpecialOffer:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// The offer factories make the lifetime offer as Permanent or Standard.
        /// </summary>
        private static bool IsLifetime(OfferType type)
        {
            return type == OfferType.Unlimited || type == OfferType.Permanent || type == OfferType.Standard;
        }

        private void UpdateDescriptionTexts(OfferType type)
        {
            if (SplitTests.WasAdded<FastSpringReturnSplitTest>() &&
                SplitTests.GetSplitTestGroupFor<FastSpringReturnSplitTest>() == FastSpringReturnSplitTest.Groups.Enabled)
            {
                // Returning here leaves the constructor's texts untouched and raises no
                // notification.
                return;
            }

            // Every non-lifetime type counts as a subscription here. The description below
            // instead falls back to the general purchase text for types other than Week and Month.
            AdditionalDescriptionLabelText = IsLifetime(type)
                ? _formsTextProvider.AdditionalDescriptionTextForUnlimitedOffer
                : _formsTextProvider.AdditionalDescriptionTextForSubscriptionOffer;

            switch (type)
            {
                case OfferType.Unlimited:
                case OfferType.Permanent:
                case OfferType.Standard:
                {
                    DescriptionLabelText = _formsTextProvider.DescriptionTextForUnlimitedOffer;
                    break;
                }
                case OfferType.Week:
                {
                    DescriptionLabelText = _formsTextProvider.DescriptionTextForWeekSubscriptionOffer;
                    break;
                }
                case OfferType.Month:
                // LongTrialSubscription shares the month description, though its additional text
                // is the subscription one.
                case OfferType.LongTrialSubscription:
                {
                    DescriptionLabelText = _formsTextProvider.DescriptionTextForMonthSubscriptionOffer;
                    break;
                }

                default:
                {
                    DescriptionLabelText = _formsTextProvider.PurchaseBodyDescriptionText;
                    break;
                }
            }

            OnPropertyChanged("AdditionalDescriptionLabelText");
            OnPropertyChanged("DescriptionLabelText");
        }
    }
}
