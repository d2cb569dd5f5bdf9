/*
 * Creates tray offer popup view models and takes no arguments.
 */
namespace Monetization.ViewModels
{
    public interface ITrayOfferPopupViewModelFactory
    {
        ITrayOfferPopupViewModel CreateInstance();
    }
}
