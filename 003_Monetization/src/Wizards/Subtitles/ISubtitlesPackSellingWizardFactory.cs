/*
 * Creates a subtitles pack wizard for the given form source.
 */
namespace Monetization.Wizards.Subtitles
{
    public interface ISubtitlesPackSellingWizardFactory
    {
        ISubtitlesPackSellingWizard CreateInstance(SubtitlesPackPurchaseFormSource purchaseFormSource);
    }
}
