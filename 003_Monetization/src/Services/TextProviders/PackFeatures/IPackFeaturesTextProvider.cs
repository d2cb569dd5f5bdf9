using System.Collections.Generic;

namespace Monetization.Services.TextProviders.PackFeatures
{
    /// <summary>
    /// The features of a pack listed on its offer screen.
    /// </summary>
    public interface IPackFeaturesTextProvider
    {
        string ExtraFeaturesTitle { get; }
        List<string> PackFeatures { get; }
    }
}
