namespace Infragistics.Web.UI.Framework.AppStyling
{
    /// <summary>
    /// Names shared by the styling roles.
    /// </summary>
    public static class StyleInfoCatalog
    {
        /// <summary>
        /// Stands for the style set name in a role's selector; it is replaced the way the class
        /// names are made: by the style set name, or by nothing for the "Default" set.
        /// </summary>
        public const string SelectorStyleSetNamePlaceHolder = "%StyleSetName%";
    }
}
