namespace Monetization.Wizards
{
	/// <summary> Value indicates the place where MegaPack welcome screen is shown from </summary>
	public enum MegaPackPurchaseFormSource
	{
		/// <summary>
		/// Values are implicit, with FromMenu as zero; inserting a member renumbers every later
		/// one.
		/// </summary>
		FromMenu,
		FromAds,
        FromMainWindowButton,
        FromWizard,
        FromCustomWatermark,
        FromBanner,
        FromFormatProperties,
		FromNotificationPopup,
		FromTrayOffer,
		FromExit,
		FromConversion,
		FromPasteUrl,
		FromMp3Offerwall,
        FromEditor,
		FromAddSubtitles
	}
}
