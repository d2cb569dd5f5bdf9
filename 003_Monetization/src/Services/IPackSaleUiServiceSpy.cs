/*
 * Read access to the pack window view model PackSaleUiService builds.
 */
using Monetization.ViewModels;

namespace Monetization.Services
{
    public interface IPackSaleUiServiceSpy
    {
        IPackStateViewModel PackStateViewModel { get; }
    }
}
