/*
 * Contract for a popup about paid features: it supplies text, a thumbnail and a start location,
 * and offers show-offer, continue and close commands.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Monetization.Services;

namespace Monetization.ViewModels
{
    public interface IPaidFunctionalityAttentionPopupViewModel
    {
        IPaidFunctionalityAttentionPopupTextProvider TextProvider { get; }
        IPaidFunctionalityAttentionPopupThumbnailProvider ThumbnailProvider { get; }
        PaidFunctionalityAttentionPopupStartupLocation StartupLocation { get; }

        event Action ContinueButtonClicked;
        event Action CloseButtonClicked;

        /// <summary>
        /// ShowOfferCommand has no matching event here, unlike the continue and close commands.
        /// </summary>
        ICommand ShowOfferCommand { get; }
        ICommand ContinueCommand { get; }
        ICommand CloseCommand { get; }
    }
}
