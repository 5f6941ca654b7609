/*
 * Registers the two rating scripts as embedded web resources, each named by joining the folder
 * constant, a dot and the file name. The names are also kept as constants for RatingBot's script
 * references.
 */
[assembly: System.Web.UI.WebResource(Infragistics.Web.UI.EditorControls.WebRatingAssemblyRef.WebRatingFolder + "." + Infragistics.Web.UI.EditorControls.WebRatingAssemblyRef.WebRating, "text/javascript")]
[assembly: System.Web.UI.WebResource(Infragistics.Web.UI.EditorControls.WebRatingAssemblyRef.WebRatingFolder + "." + Infragistics.Web.UI.EditorControls.WebRatingAssemblyRef.WebRatingEx, "text/javascript")]

namespace Infragistics.Web.UI.EditorControls
{
    /// <summary>
    /// Holds the names of the WebRating script resources.
    /// </summary>
    internal class WebRatingAssemblyRef
    {
        internal const string WebRating = "igWebRating.js";
        internal const string WebRatingEx = "igWebRatingEx.js";
        internal const string WebRatingFolder = "Infragistics.Web.UI.EditorControls.WebRating.js";
        /// <summary>
        /// Release folder name that RatingBot passes alongside WebRatingFolder when resolving each
        /// script.
        /// </summary>
        internal const string WebRatingFolder_release = "Infragistics.Web.UI.EditorControls.WebRating.js_obf";
    }
}
