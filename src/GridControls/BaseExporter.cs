using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Infragistics.Web.UI.Framework;
using System.Text.RegularExpressions;

namespace Infragistics.Web.UI.GridControls
{
    /// <summary>
    /// Abstract Base class for exporters.
    /// Abstracts the core for exporter implementations.
    /// </summary>
	public abstract class BaseExporter : Control, IExporter, IUltraLicensedComponent
    {

        /// <summary>
        /// RFC 5987 form with a UTF-8 percent-encoded name, for browsers that support encoded file
        /// names.
        /// </summary>
        private const string DownloadDispositionFormat = "attachment; filename*=utf-8''{0}";
        private const string DownloadDispositionFormatIE8 = "attachment; filename={0}";
        private const string InBrowserDispositionFormat = "inline; filename={0}";

        #region Member Variables

        private string _downloadName;
        private ExportMode _exportMode = ExportMode.Download;
        private bool _enableStylesExport = true;
        private DataExportMode _dataExportMode;
        private UserAgent _userAgent;
        private static Regex scriptRegex =
            new Regex("<[/]?script.*>",
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);
        private static Regex styleRegex =
            new Regex("<[/]?style[^>]*>",
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);

        /// <summary>
        /// Initializes the <see cref="BaseExporter"/>.
        /// </summary>
        public BaseExporter()
        {
			// Failure to load the license is ignored, so the control can still be built when the
			// licensing context is not available.
			try
			{
				// load the license
				this.license = UltraLicenseProvider.GetLicense(this);
			}
			catch (NullReferenceException) { }
        }

        #endregion //Member Variables

        #region Properties

            #region Public

		/// <summary>
		/// Gets or sets the mode to use when exporting.
		/// </summary>
		/// <value>
		/// A <see cref="ExportMode"/> value.
		/// The default value is <see cref="GridControls.ExportMode.Download">Download</see>.
		/// </value>
		/// <remarks>
		/// Gets or sets the mode to use when exporting. For example, you may want to specify 
		/// that the export should initiate a download by setting this property to
		/// <b>ExportMode.Download</b> or adding data to the reponse of executing 
		/// page and not initiating a download based upon the <b>ExportMode.Inline</b> 
		/// value.
		/// </remarks>
		/// <seealso cref="WebDocumentExporter.Export(WebDataGrid)"/>
		[LocalizedDescription("LD_P_ExportMode")]
		[DefaultValue(GridControls.ExportMode.Download)]
		[NotifyParentPropertyAttribute(true)]
        [LocalizedCategory("LC_Behavior")]
		public ExportMode ExportMode
		{
			get { return this._exportMode; }
			set { this._exportMode = value; }
		}

		/// <summary>
		/// Gets or sets the optional name of the resulting document when the <see cref="ExportMode"/> is set to <see cref="GridControls.ExportMode.Download "/>.
		/// </summary>
		[NotifyParentPropertyAttribute(true)]
        [LocalizedCategory("LC_Behaviour")]
        [LocalizedDescription("LD_P_DownloadName")]
        [DefaultValue("")]
		public string DownloadName
		{
			get 
			{
				if ( this._downloadName != null )
					return this._downloadName;
				
				return string.Empty;
			}
			set 
			{
				this._downloadName = value;
			}
		}

		/// <summary>
		/// Gets the resolved name to use when downloading.
		/// </summary>
		protected virtual string DownloadNameResolved
		{
			get
			{
				// The extension is added only if it is missing, so "report" and "report.xls" both
				// become "report.xls" for an xls extension. With no name, "document." plus the
				// extension is used.
				if (!string.IsNullOrEmpty(this.DownloadName))
				{
					string name = this.DownloadName;
					if (name.EndsWith("." + this.DownloadExtension))
						return name;
					else
						return name + "." + this.DownloadExtension;
				}

				return "document." + this.DownloadExtension;
			}
		}

        /// <summary>
        /// Determines the type of content to be used with a download response or,
        /// if inline, the selection of the UI element updated with JavaScript.
        /// </summary>
        /// <value>
        /// A <see cref="DataExportMode"/> value.
        /// The default value is <see cref="DataExportMode.DataInGridOnly ">DataInGridOnly</see>.
        /// </value>
        [NotifyParentPropertyAttribute(true)]
        [LocalizedDescription("LD_P_DataExportMode")]
        [DefaultValue(DataExportMode.DataInGridOnly)]
        [LocalizedCategory("LC_Appearance")]
        public DataExportMode DataExportMode
        {
            get { return this._dataExportMode; }
            set { this._dataExportMode = value; }
        }


        /// <summary>
        /// Gets or sets whether the CSS styles referenced on the page are included in the export.
        /// </summary>
		[LocalizedDescription("LD_P_EnableStylesExport")]
		[NotifyParentPropertyAttribute(true)]
		[DefaultValue(true)]
		[LocalizedCategory("LC_Behavior")]
        public bool EnableStylesExport
        {
            get { return this._enableStylesExport; }
            set { this._enableStylesExport = value; }
        }

        #endregion //Public



        protected UserAgent UserAgent
        {
            get
            {
                if ( this._userAgent == null )
                    this._userAgent = new UserAgent();

                return this._userAgent;
            }
        }
        #endregion //Properties

        #region Methods

        #region Public

        #region Export
        /// <summary>
        /// Exports the specified <see cref="WebDataGrid"/> based upon <see cref="ExportMode"/>.
        /// </summary>
        public abstract void Export(WebDataGrid grid);

        /// <summary>
        /// Exports the specified <see cref="WebHierarchicalDataGrid"/> based upon <see cref="ExportMode"/>.
        /// </summary>
        public abstract void Export(WebHierarchicalDataGrid grid);

        /// <summary>
        /// Exports the specified <see cref="System.Web.UI.WebControls.WebControl"/> collection based upon <see cref="ExportMode"/>.
        /// </summary>
        public abstract void Export(params WebControl[] grids);

        #endregion //Export

        #region Dispose

        /// <summary>
		/// Releases resources used by the Exporter instance.
		/// </summary>
		public override void Dispose()
		{
			if (this.license != null)
			{
				this.license.Dispose();
				this.license = null;
			}

			base.Dispose();
		}

        #endregion //Dispose

        #endregion //Public

        #region Internal/Protected

        /// <summary>
        /// Returns the mime type to be used when downloading.
        /// </summary>
        protected abstract string MimeType { get; }

        /// <summary>
        /// Returns the file extension to be used when downloading.
        /// </summary>
        protected abstract string DownloadExtension { get; }

        /// <summary>
        /// Downloads the document.
        /// </summary>
        /// <param name="content">The content to export.</param>
        protected void DownloadDocument(byte[] content)
        {
            if (this._exportMode == ExportMode.Custom)
            {
                return;
            }

            HttpResponse response = HttpContext.Current.Response;
            // Any page output already buffered is discarded, so only the document is sent.
            response.Clear();

            //Create our content disposition header and add it to our response
            string name = this.DownloadNameResolved;
            string format = InBrowserDispositionFormat;
            if ( this._exportMode == ExportMode.Download )
            {
                //Encode the name for use within HTTP
                name = HttpUtility.UrlEncode( name );

                //HttpUtility.UrlEncode will convert a space to a '+' rather than the HTTP '%20', so we need to properly encode spaces
                name = name.Replace( "+", this.UserAgent.IsMozilla && !( this.UserAgent.IsSafari ) ? "%20" : " " );

                //IE8 and Safari do not support the HTTP encoding of file names, however IE9 and the other browsers do.
                format = DownloadDispositionFormatIE8;
                // Old IE and Safari get the plain filename= form, while IE9 and other browsers get
                // the encoded filename* form.
                if ( ( !this.UserAgent.IsIE && !this.UserAgent.IsSafari ) || this.UserAgent.IsIE9 )
                {
                    format = DownloadDispositionFormat;
                }
            }

            name = string.Format( format, name );
       
            response.AddHeader( "content-disposition", name );
            response.ContentType = this.MimeType;
           
            response.Buffer = true;
            response.BinaryWrite( content );
            response.Flush();
            // End stops the rest of the page from running, so code after DownloadDocument in the
            // same request never runs.
            response.End();
        }

		protected List<string> LoadLinkedStyles(RunBot runBot)
        {
            //Create a list to hold the links to our linked stylesheets
            List<string> stylesheets = new List<string>( 3 );
            StringBuilder path = new StringBuilder();
            String styleSetPath = runBot.StyleBot.StyleSetPathResolved;

            path.Append( styleSetPath );
            // A slash is added only when missing, so "~/styles" and "~/styles/" both give
            // "~/styles/".
            if ( !styleSetPath.EndsWith( "/" ) )
                path.Append( "/" );

            if ( !string.IsNullOrEmpty( runBot.StyleBot.StyleSetNameResolved ) )
                path.Append( runBot.StyleBot.StyleSetNameResolved );
            else
                path.Append( "Default" );

            // add the css files of the style set
            stylesheets.Add( path.ToString() + "\\ig_shared.css" );
            stylesheets.Add( path.ToString() + "\\ig_dataGrid.css" );
            stylesheets.Add( path.ToString() + "\\ig_hierarchicalDataGrid.css" );
			
            // ensure we have a header to search for links
			if (this.Page != null && this.Page.Header != null)
			{
                stylesheets.AddRange( this.FindLinkTags( this.Page.Header.Controls ) );
            }

            // return the list of stylesheet links
            return stylesheets;
        }

        /// <summary>
        /// Returns the contents of the style elements in the header of the existing page.
        /// </summary>
        protected List<string> LoadPageStyles()
        {
            //Create a list to hold the style elements
            List<string> returnList = new List<string>();

            //Ensure we have a header to search for styles
			if (this.Page != null && this.Page.Header != null)
			{
                returnList.AddRange( this.FindStyleTags( this.Page.Header.Controls ) );
            }

            //Return the list of contents
            return returnList;
        }

        private List<string> FindLinkTags(ControlCollection controls)
        {
            //Create a list to hold the sheets
            List<string> stylesheets = new List<string>();
			
            //Iterate the passed in controls
			foreach( Control control in controls )
			{
                //If the control is a link element, grab the Href
				if (control is System.Web.UI.HtmlControls.HtmlLink)
				{
                    stylesheets.Add( ( (System.Web.UI.HtmlControls.HtmlLink)control ).Href );
				}
                else if (control is System.Web.UI.HtmlControls.HtmlGenericControl &&
                        ((System.Web.UI.HtmlControls.HtmlGenericControl)control).TagName.Equals("link", StringComparison.InvariantCultureIgnoreCase))
                {
                    // A link written as a generic control has its href read from its attributes,
                    // and it may be null if the attribute is absent.
                    stylesheets.Add(((System.Web.UI.HtmlControls.HtmlGenericControl)control).Attributes["href"]);
                }
                else
                {
                    //Recursively iterate the child controls    
                    stylesheets.AddRange(this.FindLinkTags(control.Controls));
                }
            }
			

            //Return the list of sheets
            return stylesheets;
        }

        private List<string> FindStyleTags(ControlCollection controls)
        {
            //Create a list to hold the sheets
            List<string> styles = new List<string>();

            foreach (Control control in controls)
            {
                //If the control is a literal control and has the style tag, then add it to the list
                if (control is LiteralControl && ((LiteralControl)control).Text.IndexOf("<style", StringComparison.InvariantCultureIgnoreCase) >= 0)
                {
					string textStyle = this.StripStyleString( ( (LiteralControl)control ).Text );
					styles.Add(textStyle);
                }
                else if (control is System.Web.UI.HtmlControls.HtmlGenericControl &&
                        ((System.Web.UI.HtmlControls.HtmlGenericControl)control).TagName.Equals("style", StringComparison.InvariantCultureIgnoreCase))
                {
                    styles.Add(((System.Web.UI.HtmlControls.HtmlGenericControl)control).InnerText.Trim());
                }
                else if(control is ContentPlaceHolder)
                {
                    //Recursively iterate the child controls
                    List<string> innerStyles = FindStyleTags(control.Controls);
                    if (innerStyles!= null && innerStyles.Count > 0)
                    {
                        styles.AddRange(innerStyles);    
                    }
                }
            }

            //Return the list of sheets
            return styles;
        }

        private string StripStyleString(string styleString)
        {
            MatchCollection matches = scriptRegex.Matches(styleString);

            int matchIndex = 0;
            int indexOfStart = 0;
            int indexOfEnd = 0;

            if (matches.Count > 0)
            {
                foreach (Match m in matches)
                {
                    string val = m.Value;

                    // Matches come in pairs: an even match opens a script block and the next match
                    // closes it, and the text between them is cut out.
                    if (matchIndex % 2 == 0)
                    {
                        // if the closing tag is on the same "match" then we just remove it from the string.
                        if (val.IndexOf("<script", StringComparison.OrdinalIgnoreCase) > -1 && val.IndexOf("</script>", StringComparison.OrdinalIgnoreCase) > -1)
                        {
                            styleString = styleString.Replace(val, "");
                            // no need to increment the match index here since the modified string will get a new index assigned to the matches
                            // if we increment it then we'll skip a proper match which will invalidate the matches.
                            continue;
                        }

                        indexOfStart = styleString.IndexOf(val);
                    }
                    else
                    {
                        indexOfEnd = styleString.IndexOf(val);

                        styleString = styleString.Substring(0, indexOfStart) + styleString.Substring(indexOfEnd + val.Length);
                    }

                    // increment the match index which is how we'll know wether we are dealing with the first or second index we found.
                    matchIndex++;
                }
            }

            // After script blocks are removed, the style tags are stripped, leaving only the CSS
            // text.
            styleString = styleRegex.Replace(styleString, string.Empty);
            return styleString.Trim();
        }

        /// <summary>
        /// Restores the binding settings for the grid.
        /// </summary>
        protected void RestoreBinding( bool shouldEnableVirtualScrolling, bool shouldEnablePaging, VirtualScrolling virtualScrolling, Paging paging )
        {
            // Only features that RebindToAllData turned off are turned back on, so a feature the
            // user had disabled stays disabled.
            if ( shouldEnableVirtualScrolling )
            {
                virtualScrolling.Enabled = true;
            }

            if ( shouldEnablePaging )
            {
                paging.Enabled = true;
            }
        }

        /// <summary>
        /// Rebinds the grid to all data in the data source, suppressing virtual scrolling and paging.
        /// </summary>
        /// <remarks>
        /// The virtual scrolling and paging settings are restored after the export is finished.
        /// </remarks>
        protected void RebindToAllData(ref bool shouldEnableVirtualScrolling, ref bool shouldEnablePaging, VirtualScrolling virtualScrolling, Paging paging)
        {
            // Paging and virtual scrolling are turned off only when exporting all data. The ref
            // flags record what was turned off so RestoreBinding can turn it back on.
            if ( this.DataExportMode == DataExportMode.AllDataInDataSource )
            {
                if ( virtualScrolling != null && virtualScrolling.Enabled )
                {
                    virtualScrolling.Enabled = false;
                    shouldEnableVirtualScrolling = true;
                }

                if ( paging != null && paging.Enabled )
                {
                    paging.Enabled = false;
                    shouldEnablePaging = true;
                }
            }
        }
        #endregion //Internal/Protected

		#region IUltraLicensedComponent Members

		UltraLicense IUltraLicensedComponent.License
		{
			get { return this.license; } 
		}

		private UltraLicense license;

		#endregion IUltraLicensedComponent Members

        #endregion //Methods
    }
}
