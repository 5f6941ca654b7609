/*
 * Loads a table of CSS property descriptions from an XML resource embedded in the assembly, once,
 * when the class is first used. The static constructor wraps every CssProperty element in a
 * CssAttributeInfo and exposes the results by name through KeywordsHT and in document order
 * through KeywordsAL.
 */
using System.Collections;
using System.Xml;
using System.Reflection;
using System.IO;

namespace Infragistics.Documents.Reports
{
    #region CssDefinitions
    /// <summary>
    /// Summary description for CssDefinitions.
    /// </summary>
	internal class CssDefinitions
	{
        #region Member Variables

        static CssDefinitions()
        {
            Stream file = typeof(CssDefinitions).Assembly.GetManifestResourceStream("Infragistics.Web.UI.GridControls.Export.DocumentsEngine.Styles.Css.xml");

            XmlDocument documentDescriptions = new XmlDocument();
            // With no resolver, external references in the XML are not fetched during loading.
            documentDescriptions.XmlResolver = null;
            documentDescriptions.Load(file);
            keywordsHT = new Hashtable();
            keywordsAL = new ArrayList();

            XmlNodeList cssProperties = documentDescriptions.GetElementsByTagName("CssProperty");
            foreach( XmlNode property in cssProperties )
            {
                CssAttributeInfo cssProperty    = new CssAttributeInfo( property );
                // A repeated name replaces the earlier entry in the hashtable but appears twice in
                // the list.
                keywordsHT[ cssProperty.Name ]  = cssProperty;
                keywordsAL.Add( cssProperty.Name );
            }
        }

        private static Hashtable	keywordsHT;
        private static ArrayList	keywordsAL;


		#region KeywordsHT
		/// <summary>
		/// Keywords stored in a hashtable.
		/// </summary>
		public static Hashtable KeywordsHT
		{
			get
			{
                return CssDefinitions.keywordsHT;
			}
		}
		#endregion //KeywordsHT

		#region KeywordsAL
		/// <summary>
		/// Keywords stored in an ArrayList.
		/// </summary>
		public static ArrayList KeywordsAL
		{
			get
			{
                return CssDefinitions.keywordsAL;
			}            
		}
		#endregion //KeywordsAL

		#endregion //Member Variables

	}
    #endregion //CssDefinitions
}
