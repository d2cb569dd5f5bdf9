/*
 * A selling-state enum with no members; its only value is an unnamed 0.
 */
namespace Monetization.Packs.Web
{
    public enum WebPackSellingState
    {
    }
}
