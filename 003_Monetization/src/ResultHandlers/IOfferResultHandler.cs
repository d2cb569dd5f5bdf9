using Monetization.Payments;

namespace Monetization.ResultHandlers
{
    /// <summary>
    /// Handles the buttons of an offer screen.
    /// </summary>
    public interface IOfferResultHandler
    {
        void HandleAlreadyHaveKey();
        void HandlePayWithPayPal(IOffer offer);
        void HandlePayWithCard(IOffer offer);
    }
}
