namespace Common.Tools
{
    /// <summary>
    /// The environment the program runs in. Handed in by the program.
    /// </summary>
    public interface IEnvironmentProvider
    {
    }
}
