namespace Common.DravotoDialogs
{
    /// <summary>
    /// Shows the program's notification dialogs. Handed in by the program.
    /// </summary>
    public interface INotifyDialogShower
    {
        /// <summary>
        /// Tells that the pack was activated, and returns when the user has closed the dialog.
        /// </summary>
        void ShowSuccessDialog();
    }
}
