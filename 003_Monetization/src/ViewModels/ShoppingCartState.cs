/*
 * Stages of the shopping cart: input, loading, success or failure.
 */
namespace Monetization.ViewModels
{
    public enum ShoppingCartState
    {
        Enter,
        Loading,
        Success,
        Fail
    }
}
