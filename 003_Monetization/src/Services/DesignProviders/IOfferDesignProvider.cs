using Monetization.Model;

namespace Monetization.Services.DesignProviders
{
    /// <summary>
    /// Gives the look of the pack window. Handed in by the program.
    /// </summary>
    public interface IOfferDesignProvider
    {
        OfferDesign GetOfferDesign();
    }
}
