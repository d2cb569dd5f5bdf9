namespace Monetization.Model.FVC
{
    /// <summary>
    /// The packs the super sale bundles. Handed in by the program.
    /// </summary>
    public class SuperSalePacksSetModel
    {
    }
}
