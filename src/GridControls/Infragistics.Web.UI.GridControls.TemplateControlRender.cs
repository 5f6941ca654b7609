/*
 * Renders a control's full HTML output into a string by passing an HtmlTextWriter over an
 * in-memory StringBuilder to RenderControl.
 */
using System.Web.UI;
using System.IO;
using System.Text;
using System.Web;



namespace Infragistics.Web.UI.GridControls
{
    /// <summary>
    /// Renders a control to a string.
    /// </summary>
    internal class TemplateControlRender
    {
        internal string RenderControlToString(Control ctrl)
        {
            // Initial capacity is 1024*64 = 65536 characters; larger output still grows the
            // builder.
            StringBuilder sb = new StringBuilder(1024*64);
            StringWriter stringWriter = new StringWriter(sb);
            HtmlTextWriter htmlWriter = new HtmlTextWriter(stringWriter);
            sb.Remove(0, sb.Length);
            ctrl.RenderControl(htmlWriter);
            return sb.ToString();


        }
    }
}
