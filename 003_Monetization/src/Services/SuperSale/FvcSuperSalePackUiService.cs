/*
 * InitializeViewModels builds the super sale window through the factory and binds only its offer
 * and key entry screens to the result handler, so it must be called first. ShowEnterKey, which
 * ShowEnterKeyInstalled also calls, is the only method here that opens the window, and it leaves
 * the close button's visibility unchanged. Closing and the success dialog come from
 * PackWindowUiService unchanged.
 */
using Common.DravotoDialogs;
using Common.Services;
using Monetization.ResultHandlers;
using Monetization.ViewModels;

namespace Monetization.Services.SuperSale
{
    /// <summary>
    /// Shows the super sale window and its key entry screen.
    /// </summary>
    public class FvcSuperSalePackUiService : PackWindowUiService, IFvcSuperSalePackUiService, ISuperSalePackUiServiceSpy
    {
        private readonly SuperSalePackViewModelsFactory _viewModelsFactory;

        public FvcSuperSalePackUiService(SuperSalePackViewModelsFactory viewModelsFactory, INavigator navigator, INotifyDialogShower dialogShower)
            : base(navigator, dialogShower)
        {
            _viewModelsFactory = viewModelsFactory;
        }

        public ISuperSalePackStateViewModel PackStateViewModel { get; private set; }
        protected override object Window => PackStateViewModel;
        protected override IEnterKeyViewModel EnterKeyViewModel => PackStateViewModel.EnterKeyViewModel;

        public void InitializeViewModels<TResultHandler>(TResultHandler resultHandler, ICloseHandler closeHandler)
            where TResultHandler : IOfferResultHandler, IEnterKeyResultHandler
        {
            CloseHandler = closeHandler;
            PackStateViewModel = _viewModelsFactory.CreatePackStateViewModel();
            PackStateViewModel.OfferViewModel.BindTo(resultHandler);
            PackStateViewModel.EnterKeyViewModel.BindTo(resultHandler);
            PackStateViewModel.OnCloseClicked += HandleWindowClose;
        }

        public override void ShowEnterKey()
        {
            // The result is ignored: a closed window opens, and an open one is left as it is.
            OpenWindow();
            PackStateViewModel.SwitchTo(EnterKeyViewModel);
            EnterKeyViewModel.IsEnterKeyFieldDisabled = false;
        }
    }
}
