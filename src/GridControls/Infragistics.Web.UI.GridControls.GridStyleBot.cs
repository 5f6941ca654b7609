using System;
using System.IO;
using System.Web;
using System.Web.UI;
using Infragistics.Web.UI.Framework;
using Infragistics.Web.UI.Framework.AppStyling;

namespace Infragistics.Web.UI.GridControls
{
    /// <summary>
    /// A class that inherits a base StyleBot class. This helps with defining styling/themes os IG components.
    /// </summary>
    public class GridStyleBot : StyleBot
    {
        #region Constructor
        /// <summary>
        /// Creates a new instance of GridStyleBot.
        /// </summary>
        /// <param name="control">A reference to the IG component for whch this StyleBot is applicable.</param>
        /// <param name="iProvideAppStyling">A reference to a component implementing IProvideAppStyling which is used to define the theme settings.</param>
        public GridStyleBot(Control control, IProvideAppStyling iProvideAppStyling)
            : base(control, iProvideAppStyling)
        {
            
        }
        #endregion // Constructor

        #region RegisterExtraCssLinkFiles
        /// <summary>
        /// Provides the toolkit a mechanism to register additional css link files that are to be located beside the specified stylesheet file (SF)
        /// but the #sf placeholder is not in the file name.
        /// </summary>
        protected override void RegisterExtraCssLinkFiles()
        {
            // The mac stylesheet is only added on top of the base registrations, never in place of
            // them.
            base.RegisterExtraCssLinkFiles();

            WebDataGrid grid = (WebDataGrid)this.Control;

            // It is skipped at design time and added only for WebKit browsers on Mac.
            if (!grid.RunBot.DesignMode && grid.RunBot.UserAgent.IsMac && grid.RunBot.UserAgent.IsWebKit)
            {
                // We should only use the special mac webkit css on the mac and only in webkit (the only place it has any value)
                string cssPath = this.FullStyleSheetPath;

                // Replace swaps every occurrence of the file name in the path, including any
                // occurrence inside a directory name.
                string sf = System.IO.Path.GetFileName(cssPath);
                cssPath = cssPath.Replace(sf, "ig_dataGridMacWebKitScroll.css");

                // The file is expected to sit in the same folder as the main stylesheet.
                this.StyleRepo.AddCssLink(cssPath, false);
            }
        }
        #endregion //RegisterExtraCssLinkFiles	
    }
}
