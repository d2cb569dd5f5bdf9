/*
 * Read access to the view model AlreadyHaveKeyUiService.Show last built.
 */
using Monetization.ViewModels;

namespace Monetization.Services
{
    public interface IAlreadyHaveKeyUiServiceSpy
    {
        IAlreadyHaveKeyViewModel AlreadyHaveKeyViewModel { get; }
    }
}
