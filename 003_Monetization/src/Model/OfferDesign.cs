namespace Monetization.Model
{
    /// <summary>
    /// The look of the pack window.
    /// </summary>
    public enum OfferDesign
    {
    }
}
