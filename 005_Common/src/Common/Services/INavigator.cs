namespace Common.Services
{
    /// <summary>
    /// Opens and closes the program's windows, each shown for its view model. Handed in by the
    /// program.
    /// </summary>
    public interface INavigator
    {
        void Open(object viewModel);
        void Close(object viewModel);
    }
}
