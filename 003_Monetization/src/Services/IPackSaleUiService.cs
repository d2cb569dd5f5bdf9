/*
 * Implemented by PackSaleUiService. InitializeViewModels must run before the other members, and
 * the constraint on TResultHandler makes one handler take both offer button and key entry events.
 */
using System;
using Common.Tools;
using Monetization.ResultHandlers;

namespace Monetization.Services
{
    /// <summary>
    /// The screens of a pack selling flow.
    /// </summary>
    public interface IPackSaleUiService
    {
        void InitializeViewModels<TResultHandler>(TResultHandler resultHandler, ICloseHandler closeHandler)
            where TResultHandler : IOfferResultHandler, IEnterKeyResultHandler;
        void ShowOffer();
        void ShowDiscountOffer();
        void ShowEnterKey();
        void ExecuteInDisabledKeyEnterContext(Action action);
        void ApplyKeyValidationResult(KeyValidationResult keyValidationResult);
        void CloseEnterKey();
        void ShowSuccessDialog();
        void ShowEnterKeyInstalled(string key);
    }
}
