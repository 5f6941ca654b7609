namespace Infragistics.Web.UI.Framework.AppStyling
{
    /// <summary>
    /// Hints for tools that edit style sets about how a role's element is drawn.
    /// </summary>
    public static class DOHINT
    {
        public const int NONE = 0;
        public const int SECONDARY = 1;
        public const int SEPARATOR = 2;
        public const int MINIMAL = 4;
    }
}
