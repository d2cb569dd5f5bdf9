/*
 * Remove branding pack selling states; the enum has no named values.
 */
namespace Monetization.Packs.RemoveBranding
{
    public enum RemoveBrandingPackSellingState
    {
    }
}
