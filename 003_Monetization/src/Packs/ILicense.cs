namespace Monetization.Packs
{
    /// <summary>
    /// The licence of an installed pack.
    /// </summary>
    public interface ILicense
    {
        string Key { get; }
    }
}
