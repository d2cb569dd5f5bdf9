namespace Monetization.Wizards
{
	/// <summary> Value indication the format opposition page was shown for </summary>
	public enum PopularFormatsPurchaseFormSource
	{
		/// <summary>
		/// FromAvi is zero and therefore the default value of this enum.
		/// </summary>
		FromAvi,
		FromMp4, 
		FromDvd
	}
}
