namespace Common.Tools
{
    /// <summary>
    /// Tells whether this machine can run the in-app checkout. Handed in by the program.
    /// </summary>
    public interface ICompatibilityChecker
    {
        bool IsCompatible();
    }
}
