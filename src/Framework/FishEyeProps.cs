namespace Infragistics.Web.UI.Framework
{
    /// <summary>
    /// FishEyeProps - Enuemerates the various properies of the FishEye control.
    /// </summary>
    public enum FishEyeProps
    {
        /// <summary>
        /// No members besides Count, which is fixed at 4.
        /// </summary>
        Count = 4
    }
}
