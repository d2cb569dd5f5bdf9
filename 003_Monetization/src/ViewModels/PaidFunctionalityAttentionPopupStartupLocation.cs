/*
 * Where the paid-feature popup opens: the default place or a custom one.
 */
namespace Monetization.ViewModels
{
    public enum PaidFunctionalityAttentionPopupStartupLocation
    {
        Default,
        Custom
    }
}
