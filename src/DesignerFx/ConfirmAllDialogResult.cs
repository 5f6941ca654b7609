namespace Infragistics.Web.UI.DesignerFx
{
    /// <summary>
    /// Specifies the result of a confirmation dialog that can apply to all items.
    /// </summary>
    public enum ConfirmAllDialogResult
    {
        /// <summary>
        /// None is 0, so an unassigned result reads as None, not Cancel.
        /// </summary>
        None,
        Yes,
        YesToAll,
        No,
        NoToAll,
        Cancel
    }

    /// <summary>
    /// Confirms an operation on the specified destination path.
    /// </summary>
    public delegate bool ConfirmMethod(string destPath);
}
