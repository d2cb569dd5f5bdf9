/*
 * Contract for the exit-offer screen, which holds one single-offer view and one key-entry view and
 * takes a visibility-aware view model to switch to.
 */
using System;
using System.Windows.Input;
using Monetization.Payments;
using Monetization.Packs;

namespace Monetization.ViewModels
{
    public interface IExitOfferStateViewModel
    {
        event Action OnCloseClicked;
        string Title { get; }
        ISingleOfferViewModel OfferViewModel { get; set; }
        IEnterKeyViewModel EnterKeyViewModel { get; set; }
        ICommand CloseCommand { get; }
        bool IsCloseButtonVisible { get; set; }

        void SwitchTo(IViewModelWithVisibility viewModel);
    }
}
