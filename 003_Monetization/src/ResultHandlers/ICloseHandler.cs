/*
 * Told when a pack window closes or its success dialog ends.
 */
namespace Monetization.ResultHandlers
{
    public interface ICloseHandler
    {
        void HandleClose();
    }
}
