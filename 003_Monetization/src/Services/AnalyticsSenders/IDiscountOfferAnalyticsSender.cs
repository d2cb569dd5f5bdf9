using Monetization.Payments;

namespace Monetization.Services.AnalyticsSenders
{
    /// <summary>
    /// Reports the discount offer screen to analytics. Handed in by the program.
    /// </summary>
    public interface IDiscountOfferAnalyticsSender
    {
        void SendShowDiscountOfferEvent(string packName);
        void SendPaySelectedDiscountEvent(IOffer offer, string paymentMethod);
    }
}
