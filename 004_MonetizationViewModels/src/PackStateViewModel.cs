/*
 * Hosts three content panels, namely the offer, discount offer and key entry view models. Through
 * this class at most one of them is shown at a time: SwitchTo hides every assigned panel and then
 * shows the chosen one, and closing hides them all before raising CloseClicked. The panels are
 * plain settable properties, and any of them may be null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Common.Commands;
using Monetization.Model;
using Monetization.Services.DesignProviders;
using Monetization.Services.TextProviders.PackForms;

namespace Monetization.ViewModels
{
    public class PackStateViewModel : ViewModelBase, IPackStateViewModel
    {
        private readonly IPackFormsTextProvider _textProvider;
        private readonly IOfferDesignProvider _offerDesignProvider;
        private DelegateCommand _closeCommand;
        private bool _isEnabled = true;
        private bool _isCloseButtonVisible = true;

        public PackStateViewModel(IPackFormsTextProvider textProvider, IOfferDesignProvider offerDesignProvider)
        {
            _textProvider = textProvider;
	        _offerDesignProvider = offerDesignProvider;
        }

        public string Title => _textProvider.PurchaseHeader;
		/// <summary>
		/// Asks the provider on every read rather than storing a design.
		/// </summary>
		public OfferDesign OfferDesign => _offerDesignProvider.GetOfferDesign();
		public IOfferViewModel OfferViewModel { get; set; }
		public IDiscountOfferViewModel DiscountOfferViewModel { get; set; }
		public IEnterKeyViewModel EnterKeyViewModel { get; set; }

        public bool IsEnabled
        {
            get { return _isEnabled; }
            set
            {
                _isEnabled = value;
                OnPropertyChanged("IsEnabled");
            }
        }
        public ICommand CloseCommand
        {
            get { return _closeCommand ?? (_closeCommand = new DelegateCommand(ExecuteCloseCommand)); }
        }

        /// <summary>
        /// Built fresh on each read, so it reflects whichever panels are assigned at that moment,
        /// nulls included.
        /// </summary>
        private IEnumerable<IViewModelWithVisibility> ContentViewModels
        { 
            get
            { 
                return new IViewModelWithVisibility[]
                {
                    OfferViewModel,
                    DiscountOfferViewModel,
                    EnterKeyViewModel
                };
            }
        }

        public void SwitchTo(IViewModelWithVisibility viewModel)
        {
            // Only a panel currently assigned to one of the three properties is accepted, compared
            // with default equality.
            if (!ContentViewModels.Contains(viewModel))
            {
                throw new ArgumentException("This view model does not contain view model to switch");
            }

            // The target is hidden along with the rest and then shown, so it always ends visible;
            // IsAnimalVisible depends on the discount panel's visibility, hence its notification.
            HideViewModels(ContentViewModels);
            viewModel.IsVisible = true;
            OnPropertyChanged("IsAnimalVisible");
            OnPropertyChanged("Title");
        }
        
        public bool IsAnimalVisible => DiscountOfferViewModel != null && DiscountOfferViewModel.IsVisible;

        public bool IsCloseButtonVisible
        {
            get { return _isCloseButtonVisible; }
            set
            {
                _isCloseButtonVisible = value;
                OnPropertyChanged("IsCloseButtonVisible");
            }
        }

        public event Action CloseClicked;

        private void ExecuteCloseCommand()
        {
            // Panels are hidden before subscribers run, which for OfferViewModel also clears its
            // busy state.
            HideViewModels(ContentViewModels);
            CloseClicked?.Invoke();
        }

        private void HideViewModels(IEnumerable<IViewModelWithVisibility> viewModels)
        {
            foreach (IViewModelWithVisibility viewModel in viewModels)
            {
                // Unassigned slots are skipped.
                if (viewModel != null)
                {
                    viewModel.IsVisible = false;
                }
            }
        }
    }
}
