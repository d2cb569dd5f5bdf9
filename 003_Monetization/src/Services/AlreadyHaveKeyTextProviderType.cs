/*
 * Passed to IAlreadyHaveKeyTextProvidersFactory.Create to choose a set of texts.
 */
namespace Monetization.Services
{
    public enum AlreadyHaveKeyTextProviderType
    {
        SuperSpeed
    }
}
