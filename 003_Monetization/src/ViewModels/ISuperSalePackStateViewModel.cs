/*
 * Contract for the super-sale screen, which holds one single-offer view and one key-entry view and
 * switches between them with SwitchTo.
 */
using System;
using System.Windows.Input;
using Monetization.Packs;

namespace Monetization.ViewModels
{
    public interface ISuperSalePackStateViewModel
    {
        event Action OnCloseClicked;
        string Title { get; }
        ISingleOfferViewModel OfferViewModel { get; set; }
        IEnterKeyViewModel EnterKeyViewModel { get; set; }
        ICommand CloseCommand { get; }

        void SwitchTo(IViewModelWithVisibility viewModel);
    }
}
