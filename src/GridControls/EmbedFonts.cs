using Infragistics.Documents.Excel;
using System.Runtime.Remoting.Contexts;
using System.Web.UI;
using Infragistics.Web.UI.Resources;

namespace Infragistics.Web.UI.GridControls
{
    /// <summary>
    /// Represents an enumeration of font embedding options that are available when the check box in the Export Options dialog box is checked on the
    /// client.
    /// </summary>
    /// <seealso cref="Infragistics.Web.UI.GridControls.WebDataGrid"/>
    public enum EmbedFonts
    {
        /// <summary>
        /// Specifies that all fonts will be embedded.
        /// </summary>
        All,
        
        /// <summary>
        /// Specifies that only fonts resource fonts will be embedded.
        /// <p class="body">Resource fonts are fonts specified in grid type definitions and skin definitons i.e. fonts specified in control framework style sheet.</p>
		/// <p class="note">
		/// If you intend to exercise the default rendering and the embedFonts feature of ExcelExporter without specifying 
		/// any specific font-families in the grid type definitions and control framework style sheets, 
		/// it is recommended that you use the "All" option.
		/// </p>
		/// </summary>
        ResourceFontsOnly,

        /// <summary>
        /// Specifies that no fonts will be embedded.
        /// </summary> 
        None
    }
}
