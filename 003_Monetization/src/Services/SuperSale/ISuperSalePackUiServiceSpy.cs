/*
 * Read access to the super sale window view model the service builds.
 */
using Monetization.ViewModels;

namespace Monetization.Services.SuperSale
{
    public interface ISuperSalePackUiServiceSpy
    {
        ISuperSalePackStateViewModel PackStateViewModel { get; }
    }
}
