namespace Infragistics.Web.UI.Framework.AppStyling
{
    /// <summary>
    /// The layers of a control that a renderer can ask the class of, whatever the control names
    /// the role that styles it: <see cref="Content"/> is the role that stands for
    /// <see cref="AppStyleRoles.Item"/>.
    /// </summary>
    public enum LayerInfo
    {
        Content
    }
}
