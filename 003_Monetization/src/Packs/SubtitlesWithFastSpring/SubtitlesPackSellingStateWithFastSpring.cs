/*
 * Subtitles pack FastSpring selling states; declares no named values at all.
 */
namespace Monetization.Packs.SubtitlesWithFastSpring
{
    public enum SubtitlesPackSellingStateWithFastSpring
    {
    }
}
