namespace Monetization.Wizards
{
	/// <summary> Value indicates the place where RemoveBrandingPack welcome screen is shown from </summary>
	public enum RemoveBrandingPackPurchaseFormSource
    {
        /// <summary>
        /// FromMenu is zero, so an unset field of this type reads as FromMenu.
        /// </summary>
        FromMenu,
        FromOutputProperties,
        FromPopupNotification,
        FromAfterConversionPopup,
        FromPlayerAfterConversion,
        FromConversion,
    }
}
