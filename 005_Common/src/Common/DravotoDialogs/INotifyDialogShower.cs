namespace Common.DravotoDialogs
{
    /// <summary>
    /// Shows the program's notification dialogs. Handed in by the program.
    /// </summary>
    public interface INotifyDialogShower
    {
    }
}
