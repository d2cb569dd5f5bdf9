/*
 * States for the gold pack's FastSpring flow, with no named values.
 */
namespace Monetization.Packs.GoldWithFastSpring
{
    public enum GoldPackSellingStateWithFastSpring
    {
    }
}
