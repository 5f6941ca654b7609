namespace Infragistics.Web.UI.Framework.AppStyling
{
    /// <summary>
    /// The state of an element that a styling role applies to.
    /// </summary>
    public enum StateType
    {
        NormalState,
        HoverState,
        SelectedState,
        DisabledState,
        ActiveState,
        MovingState
    }
}
