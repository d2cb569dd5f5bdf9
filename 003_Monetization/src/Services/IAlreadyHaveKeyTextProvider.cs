/*
 * AlreadyHaveKeyViewModel is built from these six texts, which share their names with those of
 * IKeyValidationTextProvider.
 */
namespace Monetization.Services
{
    /// <summary>
    /// The texts of the already-have-key screen.
    /// </summary>
    public interface IAlreadyHaveKeyTextProvider
    {
        string KeyInstructionsText { get; }
        string KeyHasExpiredText { get; }
        string IllegalKeyText { get; }
        string HasAlreadyBeenActivatedText { get; }
        string ThankYouText { get; }
        string UnsuccessfulCaseHandlingInstructionsText { get; }
    }
}
