/*
 * AlreadyHaveKeyUiService.Show subscribes these four methods to the already-have-key view model's
 * events.
 */
namespace Monetization.ResultHandlers
{
    /// <summary>
    /// Handles the already-have-key screen.
    /// </summary>
    public interface IAlreadyHaveKeyResultHandler
    {
        void HandleKeyChanged(string key);
        void HandleEnteredKeyAccept(string key);
        void HandleReactivateKeyLink(string key);
        void HandleCancel();
    }
}
