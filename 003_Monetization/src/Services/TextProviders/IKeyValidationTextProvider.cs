namespace Monetization.Services.TextProviders
{
    /// <summary>
    /// The texts of the key entry screen. Handed in by the program.
    /// </summary>
    public interface IKeyValidationTextProvider
    {
        string EnterKeyOrEmailText { get; }
        string KeyInstructionsText { get; }
        string KeyHasExpiredText { get; }
        string IllegalKeyText { get; }
        string HasAlreadyBeenActivatedText { get; }
        string ThankYouText { get; }
        string UnsuccessfulCaseHandlingInstructionsText { get; }
    }
}
