/*
 * Selling states for the gold pack; no named values are declared.
 */
namespace Monetization.Packs.Gold
{
    public enum GoldPackSellingState
    {
    }
}
