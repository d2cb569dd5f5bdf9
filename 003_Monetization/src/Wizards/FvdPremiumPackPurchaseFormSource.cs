namespace Monetization.Wizards
{
	/// <summary>
	/// Unknown is last, so the default value of this enum is FromPopupNotification, not Unknown.
	/// </summary>
	public enum FvdPremiumPackPurchaseFormSource
	{
		/// <summary> Popup notification has been clicked </summary>
		FromPopupNotification,
		Unknown
		
	}
}
