/*
 * Receives three notifications: offer closed, offer opened and countdown finished.
 */
namespace Monetization.Wizards.RemoveBranding
{
    public interface IRbShowLogic
    {
        void UserClosedOffer();
        void UserOpenOffer();
        void CountDownFinished();
    }
}
