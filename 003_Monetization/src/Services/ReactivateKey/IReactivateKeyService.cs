using Common.Tools;

namespace Monetization.Services.ReactivateKey
{
    /// <summary>
    /// Reactivates a key that was activated on another computer. Handed in by the program.
    /// </summary>
    public interface IReactivateKeyService
    {
        void HandleKeyValidationResult(KeyValidationResult keyValidationResult);
        bool TryReactivateKey(string key);
    }
}
