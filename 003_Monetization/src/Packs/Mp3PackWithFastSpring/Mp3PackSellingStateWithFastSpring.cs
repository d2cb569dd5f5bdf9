/*
 * Mp3 pack FastSpring selling states; no named values are declared here.
 */
namespace Monetization.Packs.Mp3PackWithFastSpring
{
    public enum Mp3PackSellingStateWithFastSpring
    {
    }
}
