/*
 * Contract for a pack-sale screen that holds offer, discount-offer and key-entry views, switches
 * between them, and exposes close handling and display flags.
 */
using System;
using System.Windows.Input;
using Monetization.Packs;
using Monetization.Model;

namespace Monetization.ViewModels
{
    public interface IPackStateViewModel
    {
        string Title { get; }
        OfferDesign OfferDesign { get; }
        IOfferViewModel OfferViewModel { get; set; }
        IDiscountOfferViewModel DiscountOfferViewModel { get; set; }
        IEnterKeyViewModel EnterKeyViewModel { get; set; }
        ICommand CloseCommand { get; }

        /// <summary>
        /// SwitchTo accepts any of the three held child views, because each of their interfaces
        /// extends IViewModelWithVisibility.
        /// </summary>
        void SwitchTo(IViewModelWithVisibility viewModel);

        bool IsAnimalVisible { get; }
        bool IsCloseButtonVisible { get; set; }
        bool IsEnabled { get; set; }

        event Action CloseClicked;
    }
}
