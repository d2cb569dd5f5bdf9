/*
 * Subtitles pack selling states; the enum declares no named values.
 */
namespace Monetization.Packs.Subtitles
{
    public enum SubtitlesPackSellingState
    {
    }
}
