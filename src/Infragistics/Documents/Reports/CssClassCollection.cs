/*
 * Keeps CSS rules keyed by selector text and applies matching class rules to a CssStyle. Raw CSS
 * passes through CleanupStyleString, which strips table-structure selectors and puts braces on
 * their own lines. CssAnalyzer then turns it into CssClass objects, which are added in source
 * order or merged into an existing entry with the same key. ApplyStyles looks up requested class
 * names as lower-case dotted keys and merges the matches in stored order. InlineStyleCollection
 * turns inline style strings into generated classes, and LinkedStyleCollection loads sheets from
 * files or URLs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.IO;
using System.Net;
using System.Web;

namespace Infragistics.Documents.Reports
{

    #region CssClassCollection

    internal class CssClassCollection : Dictionary<string, CssClass>
    {
        #region Member Variables

        /// <summary>
        /// These are applied in CleanupStyleString in declaration order: tbody anywhere, child tr
        /// and td selectors, and space-led tr and td are dropped. A selector such as table tr.row
        /// td therefore becomes table tr .row td, then table.row td, then table.row.
        /// </summary>
        private static Regex tbodyRegex = new Regex("tbody", RegexOptions.IgnoreCase);
        private static Regex trRegex = new Regex(">[\\s]*tr", RegexOptions.IgnoreCase);
        private static Regex tdRegex = new Regex(">[\\s]*td", RegexOptions.IgnoreCase);
        /// <summary>
        /// Runs before trARegex and puts a space after tr when a class follows; otherwise trARegex
        /// would consume the dot together with tr, since [^a] also matches '.'.
        /// </summary>
        private static Regex trSpaceRegex = new Regex("(\\s)tr\\.", RegexOptions.IgnoreCase);
        /// <summary>
        /// Removes the whitespace, the tr and the one character after it, unless that character is
        /// 'a'.
        /// </summary>
        private static Regex trARegex = new Regex("(\\s)tr[^a]", RegexOptions.IgnoreCase);
        private static Regex tdSpaceRegex = new Regex("(\\s)td", RegexOptions.IgnoreCase);

        #endregion //Member Variables

        #region Methods

        /// <summary>
        /// Null or empty text adds nothing. GetClasses yields a dictionary with no order, so
        /// classes are sorted by their Index (set in source order) before they are added; a
        /// repeated Index would make SortedList.Add throw.
        /// </summary>
        public void AddStyles(string css)
        {
            if (!string.IsNullOrEmpty(css))
            {
                ArrayList rules = CssAnalyzer.Analyze(css);
                Hashtable parsedCss = CssAnalyzer.Parse(rules);

                Dictionary<string, CssClass> classes = CssAnalyzer.GetClasses(parsedCss);

                //add classes to the collection based on
                //the original CSS file

                // w.r.t. index sort:  CssAnalyzer.GetClasses returns a dictionary
                // and therefore, the order of classes within the collection is not 
                // correct.  Therefore, we must add them to the collection via the 
                // index property (which is set in CssAnalyzer.GetClass based on the 
                // original order of the classes in the CSS2 file.

                SortedList<int, string> sl = new SortedList<int, string>();
                foreach (KeyValuePair<string, CssClass> kvp in classes)
                {
                    sl.Add(kvp.Value.Index, kvp.Key);
                }

                foreach (KeyValuePair<int, string> kvp in sl)
                {
                    CssClass newClass = classes[kvp.Value];
                    // Renumbers the class to follow what the collection already holds, so indexes
                    // keep growing across calls. For a key that is already present only the style
                    // is merged, and the existing entry keeps its place and index.
                    newClass.Index = this.Count;
                    if (!this.ContainsKey(kvp.Value))
                    {
                        this.Add(kvp.Value, newClass);
                    }
                    else
                    {
                       this [kvp.Value].Style.MergeWith(newClass.Style);
                    }                    
                }
            }
        }

        public virtual void AddStyles(List<string> styles)
        {            
            foreach (string style in styles)
            {
                // Each string is cleaned first and then parsed by the string overload.
                AddStyles(CleanupStyleString(style));                
            }
        }

        protected string CleanupStyleString(string style)
        {
            style = tbodyRegex.Replace(style, string.Empty);
            style = trRegex.Replace(style, string.Empty);
            style = tdRegex.Replace(style, string.Empty);
            style = trSpaceRegex.Replace(style, " tr .");
            style = trARegex.Replace(style, string.Empty);
            style = tdSpaceRegex.Replace(style, string.Empty);

            // Normalises line breaks around braces so each brace stands on its own line; for
            // example .a{color:red} becomes .a, {, color:red and } on separate lines.
            style = Regex.Replace(style, @"(\r|\n)*{(\r|\n)*",
                        "\r\n{\r\n");
            style = Regex.Replace(style, @"(\r|\n)*}(\r|\n)*",
                        "\r\n}\r\n");
            return style;
        }

        /// <summary>
        /// selector holds bare class names. Each is lowercased and given a leading dot to match
        /// keys, so "Header" finds the key .header. Matches are ordered by collection Index, so
        /// they merge in definition order rather than the order in selector. Naming the same class
        /// twice repeats an Index, and SortedList.Add then throws.
        /// </summary>
        public void ApplyStyles(CssStyle style, List<string> selector, bool inheritBoxAttributes)
        {            
            // With nothing to match against, the target style is left untouched.
            if(this.Count == 0)
                return;

            // Since we have no credentials, HTML is pretty much all at the
            // same level.  There's no cascading happening here so we need to
            // inspect the stylesheet for classes only.

            // find attributes using the selector
            SortedList<int, string> styleClasses = new SortedList<int, string>();

            foreach( string s in selector )
            {
                string className = "." + s.ToLower();
                if( this.ContainsKey( className ) )
                {
                    styleClasses.Add( this[ className ].Index, className );
                }
            }

            foreach( KeyValuePair<int, string> pair in styleClasses )
            {
                string styleClass = pair.Value;
                if( this.ContainsKey( styleClass ) )
                {
                    style.MergeWith( this[styleClass].Style, inheritBoxAttributes );
                }
            }
        }

        #region ToString
        /// <summary>
        /// Overrides ToString.
        /// </summary>
        public override string ToString()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            // Classes are written in the dictionary's enumeration order, each followed by an extra
            // blank line from AppendLine.
            foreach (KeyValuePair<string, CssClass> pair in this)
            {
                sb.AppendLine(pair.Value.ToString());
            }

            return sb.ToString();
        }
        #endregion //ToString
        #endregion //Methods
    }
    #endregion //CssClassCollection

    #region InlineStyleCollection

    internal class InlineStyleCollection : CssClassCollection
    {
        /// <summary>
        /// Maps an inline style string to the class name generated for it, so identical strings
        /// share one class.
        /// </summary>
        private Dictionary<string, string> classNames = new Dictionary<string,string>();

        public string AddStyle(string style)
        {
            if (!string.IsNullOrEmpty(style))
            {
                if (this.classNames.ContainsKey(style))
                {
                    return this.classNames[style];
                }
                else
                {
                    // Names are numbered by how many distinct strings came before, so the first is
                    // inlinestyle_0 and the next inlinestyle_1. The entry is stored under the
                    // dotted key, so ApplyStyles finds it when given the returned bare name.
                    string className = "inlinestyle_" + this.classNames.Count;
                    CssClass newClass = new CssClass(className, 0);
                    newClass.Index = this.Count;
                    newClass.Style.LoadCss(style);
                    this.Add("." + className, newClass);
                    this.classNames.Add(style, className);
                    
                    return className;
                }
            }

            // Null or empty input creates nothing and returns null.
            return null;
        }
    }

    #endregion //InlineStyleCollection

    #region LinkedStyleCollection
    internal class LinkedStyleCollection : CssClassCollection
    {
        #region Member Variables
        /// <summary>
        /// Names of sheets already read or being read. A name is removed again when loading fails,
        /// so a later call can retry it.
        /// </summary>
        private List<string> stylesheets = new List<string>();
        /// <summary>
        /// Built on the first read of StylesheetPath and not rebuilt when more sheets load
        /// afterwards.
        /// </summary>
        private List<string> stylesheetPath;
        #endregion //Member Variables

        #region Methods

        public override void AddStyles( List<string> styleList )
        {
            foreach (string styleSheet in styleList)
            {
                // Only the "http:" and "https:" prefixes count as a URL; anything else is first
                // tried as a file.
                if (!styleSheet.StartsWith("http:") && !styleSheet.StartsWith("https:"))
                {
                    // The file loader falls back to the URL loader when reading fails.
                    this.AddStylesFromFile( styleSheet );
                }
                else
                {
                    this.AddStylesFromUrl( styleSheet );
                }
            }
        }

        /// <summary>
        /// Skips a name that is already recorded. A name that is not an existing file is mapped
        /// through the current HTTP context. If mapping, opening or reading fails, for example with
        /// no HttpContext, the original name is dropped from the record and AddStylesFromUrl is
        /// tried with the possibly mapped name.
        /// </summary>
        public void AddStylesFromFile( string cssStyleSheetName )
        {
            if (this.stylesheets.Contains(cssStyleSheetName))
                return;
            this.stylesheets.Add(cssStyleSheetName);

            string file = "";

            string cssfile = cssStyleSheetName;

            if (!cssStyleSheetName.StartsWith("http:"))
            {
                StreamReader sreader = null;
                try
                {

                    if (!File.Exists(cssStyleSheetName))
                    {
                        cssStyleSheetName =
                            HttpContext.Current.Server.MapPath(cssStyleSheetName);
                    }

                    sreader = new StreamReader(cssStyleSheetName);
                    file = sreader.ReadToEnd();

                    // Calls the base string overload, which parses the text and adds or merges the
                    // classes.
                    this.AddStyles(CleanupStyleString(file));

                    sreader.Close();
                }
                catch (Exception )
                {
                    this.stylesheets.Remove(cssfile);
                    this.AddStylesFromUrl( cssStyleSheetName );
                }
            }
        }

        public void AddStylesFromUrl( string cssStyleSheetName )
        {
            if( this.stylesheets.Contains( cssStyleSheetName ) )
                return;

            this.stylesheets.Add( cssStyleSheetName );

            string file = string.Empty;
            
            string cssfile = cssStyleSheetName;
            
            try
            {
                WebClient request = new WebClient();
                request.Credentials = CredentialCache.DefaultCredentials;

                Stream stream = null;
                
                if( !cssStyleSheetName.StartsWith( "http://" ) && !cssStyleSheetName.StartsWith( "https://" ) )
                {
                    if( !cssStyleSheetName.StartsWith( "/" ) )
                    {
                        cssStyleSheetName = "/" + cssStyleSheetName;
                    }
                    
                    cssStyleSheetName = "http://localhost" + cssStyleSheetName;
                }

                try
                {
                    stream = request.OpenRead( cssStyleSheetName );
                }
                catch( Exception e )
                {
                    string message = e.Message;
                }

                if (stream != null)
                {
                    StreamReader sreader = new StreamReader(stream);
                    file = sreader.ReadToEnd();

                    sreader.Close();
                    stream.Close();
                    request.Dispose();

                    this.AddStyles(CleanupStyleString(file));
                }
                else
                {
                    
                    this.stylesheets.Remove( cssfile );                    
                }                
            }
            catch( Exception e )
            {
                string message = e.Message;
            }
        }

        #region FindLinkTags

        /// <summary>
        /// Walks the control tree depth-first, collecting the href of HtmlLink controls and of
        /// generic controls whose tag is link in any case. It does not descend into a control that
        /// matched.
        /// </summary>
        private List<string> FindLinkTags( System.Web.UI.ControlCollection controls )
        {
            List<string> linkTags = new List<string>( );
            foreach( System.Web.UI.Control item in controls )
            {
                if( item is System.Web.UI.HtmlControls.HtmlLink )
                    linkTags.Add( ((System.Web.UI.HtmlControls.HtmlLink)item).Href );
                else if( 
                    item is System.Web.UI.HtmlControls.HtmlGenericControl && 
                    ((System.Web.UI.HtmlControls.HtmlGenericControl)item).TagName.Equals( "link", StringComparison.InvariantCultureIgnoreCase ) )
                {
                    linkTags.Add( ((System.Web.UI.HtmlControls.HtmlGenericControl)item).Attributes[ "href" ] );
                }
                else
                {
                    linkTags.AddRange( FindLinkTags( item.Controls ) );
                }
            }

            return linkTags;
        }

        #endregion //FindLinkTags

        #region StylesheetPath

        /// <summary>
        /// Derives each recorded sheet's directory by cutting at the last backslash, or failing
        /// that the last slash, so css/site.css gives css and a name with neither contributes
        /// nothing. Relative or slash-rooted paths are mapped to server paths when an HTTP context
        /// exists. Names starting with http are kept as they are, and duplicate directories are
        /// dropped.
        /// </summary>
        public List<string> StylesheetPath
        {
            get
            {
                if( this.stylesheetPath == null )
                {
                    this.stylesheetPath = new List<string>( );

                    foreach( string item in this.stylesheets )
                    {
                        if( !string.IsNullOrEmpty(item) )
                        {
                            string path = string.Empty;
                            if( item.LastIndexOf( "\\" ) != -1 )
                                path = item.Substring( 0, item.LastIndexOf( "\\" ) );
                            else if( item.LastIndexOf( "/" ) != -1 )
                                path = item.Substring( 0, item.LastIndexOf( "/" ) );

                            if( !string.IsNullOrEmpty(path) )
                            {
                                string mappedPath = path;
                                if( !path.StartsWith( "http" ) && HttpContext.Current != null &&
                                    ( !Path.IsPathRooted( path ) || path.StartsWith( "/" ) ) )
                                    mappedPath = HttpContext.Current.Server.MapPath( path );

                                if( !this.stylesheetPath.Contains( mappedPath ) )
                                    this.stylesheetPath.Add( mappedPath );
                            }
                        }
                    }
                }

                return this.stylesheetPath;
            }
        }

        #endregion //StylesheetPath

        #endregion //Methods
    }
    #endregion //LinkedStyleCollection
}
