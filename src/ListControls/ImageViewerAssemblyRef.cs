/*
 * Declares the viewer's client script and its two hand cursors as embedded web resources, and
 * keeps their resource names as constants so that this registration and the lookups in
 * ImageViewerBot use the same strings; the script's resource name is the folder constant joined to
 * the file name with a dot.
 */
[assembly: System.Web.UI.WebResource(Infragistics.Web.UI.ListControls.ImageViewerAssemblyRef.ImageViewFolder + "." + Infragistics.Web.UI.ListControls.ImageViewerAssemblyRef.ImageView, "text/javascript")]
[assembly: System.Web.UI.WebResource(Infragistics.Web.UI.ListControls.ImageViewerAssemblyRef.OpenHandCursor, "image/x-icon")]
[assembly: System.Web.UI.WebResource(Infragistics.Web.UI.ListControls.ImageViewerAssemblyRef.CloseHandCursor, "image/x-icon")]

namespace Infragistics.Web.UI.ListControls
{
    class ImageViewerAssemblyRef
    {
        internal const string OpenHandCursor = "Infragistics.Web.UI.ListControls.WebImageViewer.cursors.openHand.cur";
        internal const string CloseHandCursor = "Infragistics.Web.UI.ListControls.WebImageViewer.cursors.closeHand.cur";

        internal const string ImageView = "igImageViewer.js";
        internal const string ImageViewFolder = "Infragistics.Web.UI.ListControls.WebImageViewer.js";
        internal const string ImageViewFolder_release = "Infragistics.Web.UI.ListControls.WebImageViewer.js_obf";
    }
}
