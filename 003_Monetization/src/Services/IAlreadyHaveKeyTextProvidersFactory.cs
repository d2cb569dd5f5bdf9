namespace Monetization.Services
{
    /// <summary>
    /// Gives the texts of the already-have-key screen for a pack. Handed in by the program.
    /// </summary>
    public interface IAlreadyHaveKeyTextProvidersFactory
    {
        IAlreadyHaveKeyTextProvider Create(AlreadyHaveKeyTextProviderType type);
    }
}
