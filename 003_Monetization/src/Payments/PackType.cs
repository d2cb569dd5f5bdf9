/*
 * Values run from 0 in declaration order, so DownloaderAudio, not Undefined, is the default.
 * Inserting a member in its alphabetical place renumbers all the later ones.
 */
namespace Monetization.Payments
{
    /// <summary>
    /// The pack an offer belongs to.
    /// </summary>
    public enum PackType
    {
        DownloaderAudio,
        DownloaderAudioVideo,
        DownloaderAudioVideoOptimizedForApple,
        /// <summary>
        /// DownloaderAuido and DownloaderAuidoVideo are separate members from DownloaderAudio and
        /// DownloaderAudioVideo, and each has its own value.
        /// </summary>
        DownloaderAuido,
        DownloaderAuidoVideo,
        FormatConverter,
        Fvd_Premium,
        Gold,
        GoldPack,
        Mega,
        MegaPack,
        Mp3,
        Mp3Pack,
        OnlyOnePack,
        RemoveBranding,
        RemoveBrandingPack,
        SpecialOffer,
        Subtitles,
        SubtitlesPack,
        SuperSalePack,
        SuperSpeed,
        SuperSpeedPack,
        TwoByOne,
        Undefined,
        Web,
        WebPack,
        WinterPack
    }
}
