/*
 * Creates the FastSpring subtitles pack wizard for the given purchase form source.
 */
namespace Monetization.Wizards.SubtitlesWithFastSpring
{
    public interface ISubtitlesPackSellingWizardFactoryWithFastSpring
    {
        ISubtitlesPackSellingWizardWithFastSpring CreateInstance(SubtitlesPackPurchaseFormSource purchaseFormSource);
    }
}
