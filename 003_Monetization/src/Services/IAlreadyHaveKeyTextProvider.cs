namespace Monetization.Services
{
    /// <summary>
    /// The texts of the already-have-key screen.
    /// </summary>
    public interface IAlreadyHaveKeyTextProvider
    {
    }
}
