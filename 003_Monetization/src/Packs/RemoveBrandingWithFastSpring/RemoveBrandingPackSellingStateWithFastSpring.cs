namespace Monetization.Packs.RemoveBrandingWithFastSpring
{
    public enum RemoveBrandingPackSellingStateWithFastSpring
    {
        Initial
    }
}
