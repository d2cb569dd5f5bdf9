/*
 * Single entry point for the selling wizards: it exposes one wizard per pack, a Start method for
 * each wizard, and completion events for some of them. The Start methods for gold,
 * remove-branding, subtitles and both mega wizards take the form source that opened the purchase,
 * and the other Start methods take no argument. Only some wizards have a completion event here, so
 * completion of the subtitles, web, mp3, super-sale and already-have-key wizards cannot be
 * observed through this interface.
 */
using System;
using Monetization.Wizards.Gold;
using Monetization.Wizards.Mega;
using Monetization.Wizards.RemoveBranding;
using Monetization.Wizards.Subtitles;
using Monetization.Wizards.SuperSale;
using Monetization.Wizards.SuperSpeed;
using Monetization.Wizards.Mp3Pack;
using Monetization.Wizards.ExitOffer;
using Monetization.Wizards.Web;

namespace Monetization.Wizards
{
    public interface ISellingWizardsManager
    {
        IGoldPackSellingWizard GoldPackSellingWizard { get; }
        ISubtitlesPackSellingWizard SubtitlesPackSellingWizard { get; }
        IRemoveBrandingPackSellingWizard RemoveBrandingPackSellingWizard { get; }
        ISuperSpeedPackSellingWizard SuperSpeedPackSellingWizard { get; }
        IWebPackSellingWizard WebPackSellingWizard { get; }
        IMp3PackSellingWizard Mp3PackSellingWizard { get; }
        /// <summary>
        /// Two properties share the IMegaPackSellingWizard type: the plain wizard and the
        /// Everywhere variant, each with its own start method and completion event.
        /// </summary>
        IMegaPackSellingWizard MegaPackSellingWizard { get; }
        IMegaPackSellingWizard MegaPackEverywhereSellingWizard { get; }
        IFvdSuperSalePackSellingWizard FvdSuperSalePackSellingWizard { get; }
        IFvcSuperSalePackSellingWizard FvcSuperSalePackSellingWizard { get; }
        IOneClickToCheckoutSellingWizard SuperSalePackOneClickToCheckoutSellingWizard { get; }
        IPackThroughExitOfferSellingWizard GoldPackThroughExitOfferSellingWizard { get; }
        IAlreadyHaveKeyWizard AlreadyHaveKeyWizard { get; }

        void StartGoldPackSellingWizard(GoldPackPurchaseFormSource source);
        void StartRemoveBrandingPackSellingWizard(RemoveBrandingPackPurchaseFormSource source);
        void StartSubtitlesPackSellingWizard(SubtitlesPackPurchaseFormSource source);
        void StartSuperSpeedPackSellingWizard();
        void StartWebPackSellingWizard();
        void StartMp3PackSellingWizard();
        void StartMegaPackSellingWizard(MegaPackPurchaseFormSource source);
        void StartMegaPackEverywhereSellingWizard(MegaPackPurchaseFormSource source);
        void StartSuperSalePackSellingWizard();
        void StartSuperSalePackOneClickToCheckoutSellingWizard();
        void StartGoldPackThroughExitOfferSellingWizard();
        void StartAlreadyHaveKeyWizard();

        event Action GoldPackSellingWizardCompleted;
        /// <summary>
        /// Only the remove-branding and popular-formats completion events pass a form source, and
        /// PopularFormatsSellingWizardCompleted has no matching wizard property or start method
        /// here.
        /// </summary>
        event Action<RemoveBrandingPackPurchaseFormSource> RemoveBrandingPackSellingWizardCompleted;
        event Action SuperSpeedPackSellingWizardCompleted;
        event Action MegaPackSellingWizardCompleted;
        event Action MegaPackEverywhereSellingWizardCompleted;
        event Action GoldPackThroughExitOfferSellingWizardCompleted;
        event Action<PopularFormatsPurchaseFormSource> PopularFormatsSellingWizardCompleted;
    }
}
