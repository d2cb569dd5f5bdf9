namespace Monetization.Wizards
{
	/// <summary> Value indicates the place where SubtitlesPack welcome screen is shown from </summary>
	public enum SubtitlesPackPurchaseFormSource
	{
		/// <summary>
		/// Implicit numbering; append new members to keep existing values unchanged.
		/// </summary>
		FromMenu,
		FromAds,
        FromEditor,
        FromConversion,
        FromMainWindow,
	}
}
