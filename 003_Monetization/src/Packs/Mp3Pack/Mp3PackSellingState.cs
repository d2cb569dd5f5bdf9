/*
 * Selling states of the mp3 pack; it declares no named values.
 */
namespace Monetization.Packs.Mp3Pack
{
    public enum Mp3PackSellingState
    {
    }
}
