namespace Common.Services
{
    /// <summary>
    /// Opens and closes the program's windows. Handed in by the program.
    /// </summary>
    public interface INavigator
    {
    }
}
