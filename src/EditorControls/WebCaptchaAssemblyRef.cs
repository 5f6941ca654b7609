/*
 * Registers the captcha client script as an embedded text/javascript web resource, named from the
 * constants declared below.
 */
using System.Web.UI;

[assembly: System.Web.UI.WebResource(Infragistics.Web.UI.EditorControls.WebCaptchaAssemblyRef.WebCaptchaFolder + "." + Infragistics.Web.UI.EditorControls.WebCaptchaAssemblyRef.WebCaptcha, "text/javascript")]

namespace Infragistics.Web.UI.EditorControls
{
    class WebCaptchaAssemblyRef
    {
         
        internal const string WebCaptcha = "igCaptcha.js";
        /// <summary>
        /// The attribute joins this and WebCaptcha with a dot, so changing either renames the
        /// registered resource.
        /// </summary>
        internal const string WebCaptchaFolder = "Infragistics.Web.UI.EditorControls.WebCaptcha.js";
        internal const string WebCaptchaFolder_release = "Infragistics.Web.UI.EditorControls.WebCaptcha.js_obf";
    }
}
