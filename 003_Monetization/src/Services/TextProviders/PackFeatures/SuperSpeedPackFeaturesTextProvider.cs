/*
 * Supplies the Super Speed pack's feature list: the shared extra-features title and two feature
 * strings, both read from the Monetization resources at construction.
 */
using System.Collections.Generic;

namespace Monetization.Services.TextProviders.PackFeatures
{
    public class SuperSpeedPackFeaturesTextProvider : IPackFeaturesTextProvider
    {
        public string ExtraFeaturesTitle { get; } = Resources.Monetization.PackExtraFeaturesTitle;

        public List<string> PackFeatures { get; } = new List<string>
        {
            Resources.Monetization.SuperSpeedPackFirstFeature,
            Resources.Monetization.SuperSpeedPackSecondFeature
        };
    }
}
