namespace Monetization.Services.SuperSale
{
    public interface ISuperSalePackUiServiceSpy
    {
    }
}
