/*
 * Bound to key entry screens; handlers passed to InitializeViewModels must implement it together
 * with IOfferResultHandler.
 */
namespace Monetization.ResultHandlers
{
    /// <summary>
    /// Handles the key entry screen.
    /// </summary>
    public interface IEnterKeyResultHandler
    {
        void HandleKeyChanged(string key);
        void HandleEnteredKeyAccept(string key);
        void HandleGetKeyLink();
        void HandleReactivateKeyLink(string key);
        void HandleGetFreeKeyLink(string key);
    }
}
