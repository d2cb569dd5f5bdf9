using Monetization.Payments;

namespace Monetization.Services.AnalyticsSenders
{
    /// <summary>
    /// Reports the offer screen to analytics. Handed in by the program.
    /// </summary>
    public interface IOfferAnalyticsSender
    {
        void SendShowOfferEvent(string packName);
        void SendPaySelectedEvent(IOffer offer, string paymentMethod);
    }
}
