/*
 * Creates the two text providers for the remove branding pack. Every call builds a new instance:
 * the forms texts come from RemoveBrandingAdvancedSubscriptionFormsTextProvider and the feature
 * list from RemoveBrandingPackFeaturesTextProvider.
 */
using Monetization.Services.TextProviders.PackFeatures;
using Monetization.Services.TextProviders.PackForms;

namespace Monetization.Services.TextProviders
{
    /// <summary>
    /// The texts of the remove branding pack's purchase screens.
    /// </summary>
    public class RemoveBrandingPackTextProvidersFactory
    {
        public IPackFormsTextProvider CreatePackFormsTextProvider()
        {
            return new RemoveBrandingAdvancedSubscriptionFormsTextProvider();
        }

        public IPackFeaturesTextProvider CreatePackFeaturesTextProvider()
        {
            return new RemoveBrandingPackFeaturesTextProvider();
        }
    }
}
