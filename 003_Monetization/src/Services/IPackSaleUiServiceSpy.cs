namespace Monetization.Services
{
    public interface IPackSaleUiServiceSpy
    {
    }
}
