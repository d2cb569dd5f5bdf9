/*
 * Implemented by FvcSuperSalePackUiService. It matches IPackSaleUiService without ShowOffer and
 * ShowDiscountOffer, and InitializeViewModels must run before the other members, because they use
 * the view models it builds.
 */
using System;
using Common.Tools;
using Monetization.ResultHandlers;

namespace Monetization.Services.SuperSale
{
    /// <summary>
    /// The screens of the super sale selling flow.
    /// </summary>
    public interface IFvcSuperSalePackUiService
    {
        void InitializeViewModels<TResultHandler>(TResultHandler resultHandler, ICloseHandler closeHandler)
            where TResultHandler : IOfferResultHandler, IEnterKeyResultHandler;
        void ShowEnterKey();
        void ExecuteInDisabledKeyEnterContext(Action action);
        void ApplyKeyValidationResult(KeyValidationResult keyValidationResult);
        void CloseEnterKey();
        void ShowSuccessDialog();
        void ShowEnterKeyInstalled(string key);
    }
}
