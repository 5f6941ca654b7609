using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Web.UI;

namespace Infragistics.Web.UI.Framework.AppStyling
{
    /// <summary>
    /// The styles that controls generate while a page runs, each under a class name made for it,
    /// written out as one style block.
    /// </summary>
    public class CssRegistry
    {
        #region Member Variables

        /// <summary>
        /// The id of the style element that the generated styles are written into.
        /// </summary>
        internal readonly string igStyleId = "ig_generated_styles";

        private const string ClassNameFormat = "igCss{0}";

        private List<string> _rules = new List<string>();
        private Dictionary<string, string> _classNames = new Dictionary<string, string>();

        #endregion

        #region Properties

        /// <summary>
        /// Gets the number of generated rules.
        /// </summary>
        internal int Count
        {
            get
            {
                return _rules.Count;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Registers a style and returns its class name; the same style under the same selector
        /// gets the same class.
        /// </summary>
        /// <param name="styleText">The declarations, such as "display:none;".</param>
        /// <param name="selector">The selector of the rule with {0} for the class name; null or
        /// empty for the plain class.</param>
        public string Add( string styleText, string selector )
        {
            return this.Add( styleText, selector, false );
        }

        /// <summary>
        /// Registers a style and returns its class name.
        /// </summary>
        /// <param name="styleText">The declarations, such as "display:none;".</param>
        /// <param name="selector">The selector of the rule with {0} for the class name; null or
        /// empty for the plain class.</param>
        /// <param name="alwaysNew">True to make a new class even when the same style is already
        /// registered.</param>
        public string Add( string styleText, string selector, bool alwaysNew )
        {
            string key = ( selector ?? string.Empty ) + "|" + styleText;
            string className;
            if ( !alwaysNew && _classNames.TryGetValue( key, out className ) )
            {
                return className;
            }

            className = string.Format( CultureInfo.InvariantCulture, ClassNameFormat, _rules.Count );
            string ruleSelector = string.IsNullOrEmpty( selector ) ?
                "." + className :
                string.Format( CultureInfo.InvariantCulture, selector, className );

            _rules.Add( ruleSelector + "{" + styleText + "}" );
            if ( !alwaysNew )
            {
                _classNames[ key ] = className;
            }
            return className;
        }

        /// <summary>
        /// Gets the generated rules as one text.
        /// </summary>
        /// <param name="page">The page the styles are written for.</param>
        /// <param name="includeStyleTag">True to wrap the rules in a style element.</param>
        public string GetStyleBlock( Page page, bool includeStyleTag )
        {
            StringBuilder sb = new StringBuilder();
            if ( includeStyleTag )
            {
                sb.Append( "<style type=\"text/css\" id=\"" ).Append( igStyleId ).Append( "\">" );
            }
            foreach ( string rule in _rules )
            {
                sb.Append( rule ).Append( "\r\n" );
            }
            if ( includeStyleTag )
            {
                sb.Append( "</style>" );
            }
            return sb.ToString();
        }

        /// <summary>
        /// Gets the generated rules as one text, for the style element that is made even when
        /// there are none.
        /// </summary>
        public string GetStyleBlock( Page page, bool includeStyleTag, bool createIgStyle )
        {
            return this.GetStyleBlock( page, includeStyleTag );
        }

        #endregion
    }
}
