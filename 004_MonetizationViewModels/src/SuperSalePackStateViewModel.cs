/*
 * Holds the two child screens of the super sale window, which are assigned from outside through
 * OfferViewModel and EnterKeyViewModel, along with the title, the packs set and the price text.
 * SwitchTo hides both children and then shows its target. The close command hides both children
 * before raising OnCloseClicked.
 */
using System;
using System.Windows.Input;
using Common.Commands;
using Monetization.Model.FVC;
using Monetization.Services.TextProviders.PackForms;

namespace Monetization.ViewModels
{
    /// <summary>
    /// Hosts the super sale offer and key-entry screens and keeps at most one of them visible.
    /// </summary>
    public class SuperSalePackStateViewModel : ViewModelBase, ISuperSalePackStateViewModel
    {
        private readonly IPackFormsTextProvider _textProvider;

        public SuperSalePackStateViewModel(IPackFormsTextProvider textProvider, SuperSalePacksSetModel packsSet, string priceText)
        {
            _textProvider = textProvider;
            PacksSet = packsSet;
            PriceText = priceText;
        }

        public event Action OnCloseClicked;

        /// <summary>
        /// The title is read from the provider on every get, and SwitchTo reports it as changed.
        /// </summary>
        public string Title => _textProvider.PurchaseHeader;
        public SuperSalePacksSetModel PacksSet { get; }
        public string PriceText { get; }
        public ISingleOfferViewModel OfferViewModel { get; set; }
        public IEnterKeyViewModel EnterKeyViewModel { get; set; }

        public ICommand CloseCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    Hide();
                    OnCloseClicked?.Invoke();
                });
            }
        }

        /// <summary>
        /// The target must be the offer or the key-entry view model, otherwise ArgumentException
        /// is thrown.
        /// </summary>
        public void SwitchTo(IViewModelWithVisibility viewModel)
        {
            // Matching is by reference, so a different instance is rejected even if it looks
            // equal. A null target always throws.
            if (viewModel == null || (viewModel != OfferViewModel && viewModel != EnterKeyViewModel))
            {
                throw new ArgumentException("This view model does not contain view model to switch");
            }

            // Hiding first keeps at most one child visible, even when the target was already
            // showing.
            Hide();
            viewModel.IsVisible = true;
            OnPropertyChanged("Title");
        }

        private void Hide()
        {
            // The null checks let Hide run while either child is still unassigned.
            if (OfferViewModel != null)
            {
                OfferViewModel.IsVisible = false;
            }
            if (EnterKeyViewModel != null)
            {
                EnterKeyViewModel.IsVisible = false;
            }
        }
    }
}
