/*
 * A selling-state enum with no members; its only value is an unnamed 0.
 */
namespace Monetization.Packs.SuperSpeed
{
    public enum SuperSpeedPackSellingState
    {
    }
}
