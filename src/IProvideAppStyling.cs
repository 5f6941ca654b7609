using Infragistics.Web.UI.Framework.AppStyling;

namespace Infragistics.Web.UI
{
    /// <summary>
    /// Defines the style set settings of a control that supports AppStyling.
    /// </summary>
    public interface IProvideAppStyling
    {
        /// <summary>
        /// Gets or sets the name of the style set.
        /// </summary>
        string StyleSetName { get; set; }

        /// <summary>
        /// Gets or sets the path of the style set.
        /// </summary>
        string StyleSetPath { get; set; }

        /// <summary>
        /// Gets the resolved path of the style set.
        /// </summary>
        string StyleSetPathResolved { get; }

        /// <summary>
        /// Gets or sets the file name of the style sheet.
        /// </summary>
        string StyleSheetFileName { get; set; }

        /// <summary>
        /// Gets or sets the style prefix.
        /// </summary>
        string StylePrefix { get; set; }

        /// <summary>
        /// Gets or sets the image directory.
        /// </summary>
        string ImageDirectory { get; set; }

        /// <summary>
        /// Gets or sets the parsed styles.
        /// </summary>
        ParsedStyleCollection ParsedStyles { get; set; }

        /// <summary>
        /// Refreshes the styling at design time.
        /// </summary>
        void DesignRefresh(bool enableAppStyling, string styleSetName, string styleSetPath);

        /// <summary>
        /// Resolves the url of an image.
        /// </summary>
        string ResolveImageUrl(string imageUrl);

        /// <summary>
        /// Initializes the styles.
        /// </summary>
        void InitializeStyles();

        /// <summary>
        /// Gets the <see cref="Infragistics.Web.UI.Framework.AppStyling.AppStyleInfo"/> instance.
        /// </summary>
        AppStyleInfo AppStyleInfo { get; }
    }
}
