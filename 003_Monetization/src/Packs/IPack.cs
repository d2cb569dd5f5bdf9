namespace Monetization.Packs
{
    /// <summary>
    /// A pack of the program: whether it is installed, its licence and its activation. Handed in
    /// by the program.
    /// </summary>
    public interface IPack
    {
        bool IsInstalled { get; }
        ILicense GetLicense();
        void Activate(string key);
    }
}
