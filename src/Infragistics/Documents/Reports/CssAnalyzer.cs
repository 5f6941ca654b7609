/*
 * Turns CSS text into style classes in three stages that must run in order. Analyze splits the
 * text into a flat list of typed lexemes. Parse consumes that list front to back and groups each
 * selector's attributes into a Hashtable of Triplets. GetClasses then turns those Triplets into
 * CssClass objects whose Style is filled by LoadAttributes. The lexeme list is the state the
 * parsing helpers share: each GetNextLex call removes its first item, so Parse, GetCssClass and
 * ParseCssAttributes advance through one list, which is empty when Parse returns.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using System.Reflection;
using System.Web.UI;

namespace Infragistics.Documents.Reports
{
	/// <summary>
	/// This class parses CSS.
	/// </summary>
	internal class CssAnalyzer
	{
		private CssAnalyzer ( )
		{

		}

        /// <summary>
        /// Scans one character at a time and collects ordinary characters into a word buffer. The
        /// buffer is flushed through CheckCurrentWord at whitespace, a line break or any of : { }
        /// ;, while comments and at-rules are copied whole as single lexemes. For "p{color:red}"
        /// the result is a word lexeme for p, LParen, word lexemes for color, Colon and red, then
        /// RParen.
        /// </summary>
        public static ArrayList Analyze(string css)
        {

            ArrayList lex = new ArrayList();
            StringBuilder sb = new StringBuilder();
            char c, cnext;
            int z;

            for (z = 0; z < css.Length; z++)
            {
                c = css[z];
                // A space stands in as the look-ahead at the last character, so a trailing '/' or
                // '*' never matches a two-character marker.
                cnext = ' ';
                if (z + 1 != css.Length)
                {
                    cnext = css[z + 1];
                }

                // The inner loop copies from the opening slash up to and including the '*' of the
                // closing marker and leaves z on the closing '/'. The outer loop's increment then
                // steps over that '/', so it is appended by hand below. An unterminated comment
                // runs to the end of the text.
                if (c == '/' && cnext == '*')
                {
                    bool commentEnded = false;
                    string comment = "";
                    while (!commentEnded && z < css.Length)
                    {
                        c = css[z];
                        cnext = z + 1 < css.Length ? css[z + 1] : ' ';
                        if (c == '*' && cnext == '/')
                        {
                            commentEnded = true;
                        }
                        comment = comment + c;
                        z++;
                    }
                    comment = comment + '/';
                    lex.Add(new Lex(LexType.Comment, comment));
                }
                else if (c == '\t' || c == ' ')
                {
                    // Spaces and tabs only end the current word; they produce no lexeme of their
                    // own.
                    CheckCurrentWord(ref lex, sb.ToString());
                    sb.Length = 0;
                }
                else if (c == '\r' || c == '\n')
                {
                    CheckCurrentWord(ref lex, sb.ToString());
                    // Each '\r' and each '\n' adds its own NewLine lexeme, so a CRLF pair yields
                    // two. ParseCssAttributes treats a NewLine like a semicolon when ending a
                    // value.
                    lex.Add(new Lex(LexType.NewLine, "\r\n"));
                    sb.Length = 0;
                }
                else if (c == ':' || c == '{' || c == '}' || c == ';')
                {
                    CheckCurrentWord(ref lex, sb.ToString());
                    sb.Length = 0;

                    // Colon is the default, so only the other three punctuation marks are mapped
                    // below.
                    LexType type = LexType.Colon;
                    if (c == '{') type = LexType.LParen;
                    else if (c == '}') type = LexType.RParen;
                    else if (c == ';') type = LexType.SemiColon;

                    lex.Add(new Lex(type, c.ToString()));
                }
                else if (c == '@')
                {
                    // An at-rule is captured verbatim from the '@' through the first ';' or the
                    // '\r' of a CRLF pair, whichever comes first, and becomes one AtBlock lexeme.
                    bool atBlockEnded = false;
                    StringBuilder atBlock = new StringBuilder();
                    while (!atBlockEnded && z < css.Length)
                    {
                        c = css[z];
                        cnext = z + 1 < css.Length ? css[z + 1] : ' ';
                        if (c == ';' || c == '\r' && cnext == '\n')
                        {
                            atBlockEnded = true;
                        }
                        atBlock.Append(c);
                        z++;
                    }
                    lex.Add(new Lex(LexType.AtBlock, atBlock.ToString()));
                }
                else
                {
                    sb.Append(c);
                }
            }

            // Flushes the last word when the text does not end with a delimiter.
            CheckCurrentWord(ref lex, sb.ToString());

            return lex;
        }

		/// <summary>
		/// Takes a list of lexemes and parses them.
		/// </summary>
		/// <param name="lex">Needs to be an array of Lex objects.</param>
		/// <returns></returns>
		public static Hashtable Parse ( ArrayList lex )
		{
			// Each GetCssClass call removes at least one lexeme, so the loop always ends. The key
			// is the lowercased selector. The value is a Triplet of Pair(insertion order, selector
			// as written), an ArrayList of CssAttribute, and Pair(comments, at-blocks).
			Hashtable styleClassNames = new Hashtable ( );

			while ( lex.Count > 0 )
				GetCssClass( ref styleClassNames, ref lex );

			return styleClassNames;
		}

		/// <summary>
		/// Parses the attribues within a CSS class.
		/// </summary>
		/// <param name="lex"></param>
		/// <returns></returns>
		public static ArrayList ParseCssAttributes ( ref ArrayList lex )
		{
			// Reads lexemes until the closing brace, which is consumed, or until the list runs
			// out. The order counter numbers comments and attributes in the sequence they appear.
			ArrayList cssAttributes = new ArrayList ( );

			int order = 0;
			Lex keyword = GetNextLex ( ref lex );

			while ( keyword != null && keyword.Type != LexType.RParen )
			{
				if ( keyword.Type == LexType.Comment )
				{
					cssAttributes.Add ( new CssAttribute ( keyword.Value, order++ ) );
				}
				else if ( keyword.Type == LexType.String || keyword.Type == LexType.Keyword )
				{
					// Only names found in the keyword table are flagged valid; unknown names are
					// still kept as attributes.
					bool isValidCssAttribute = keyword.Type == LexType.Keyword;
					string attribute = keyword.Value;
					string val = "";
					bool important = false;

					keyword = GetNextLex ( ref lex );
					// Anything between the name and the colon is discarded.
					while ( keyword != null && keyword.Type != LexType.Colon )
					{
						keyword = GetNextLex ( ref lex );
					}

					if ( keyword != null )
					{
						keyword = GetNextLex ( ref lex );
						while ( keyword != null && keyword.Type != LexType.SemiColon
							&& keyword.Type != LexType.NewLine )
						{
							// Each value lexeme is prefixed with a space, so "color: red
							// !important;" yields the value " red" with important set.
							if ( keyword.Type == LexType.Important )
								important = true;
							else val = val + " " + keyword.Value;
							keyword = GetNextLex ( ref lex );
						}
					}

					// A name with no colon after it still produces an attribute, with an empty
					// value.
					cssAttributes.Add ( new CssAttribute( attribute, val, order++, important, isValidCssAttribute ) );
				}

				keyword = GetNextLex ( ref lex );
			}

			return cssAttributes;
		}

		/// <summary>
		/// Takes in a hastable of parsed css styles and builds a CSSCollection.
		/// </summary>
		/// <param name="styleClassNames"></param>
		/// <returns></returns>
		public static Dictionary<string, CssClass> GetClasses ( Hashtable styleClassNames )
		{
			// Unpacks each Triplet at the same positions GetCssClass packed it.
			Dictionary<string, CssClass> cssClasses = new Dictionary<string, CssClass>();

			foreach ( DictionaryEntry entry in styleClassNames )
			{
				Triplet			data		= ( Triplet ) entry.Value;

				Pair			pair		= ( Pair ) data.First;
				Pair			extras		= ( Pair ) data.Third;
				string			val			= ( string ) pair.Second;
				int				order		= ( int ) pair.First;
				ArrayList	attributes	= ( ArrayList ) data.Second;

				CssClass css = new CssClass ( val, order );
				css.Comments = ( string ) extras.First;
				css.AtBlock = ( string ) extras.Second;

				LoadAttributes ( css.Style, attributes );

				// Keys are the lowercased selector text, while the CssClass keeps the case as
				// written.
				cssClasses[val.ToLower()] = css;
			}

			return cssClasses;
		}

		/// <summary>
		/// Takes in a CssStyle and CssAttribute and sets
		/// the properties of the CSSStyle to the values
		/// in the attributes.
		/// </summary>
		/// <param name="style">CssStyle</param>
		/// <param name="attributes">ArrayList of CssAttributes</param>
		public static void LoadAttributes ( CssStyle style, ArrayList attributes )
		{
			// Only attributes of Type Normal are applied; any others are skipped.
			foreach ( CssAttribute ca in attributes )
			{
				if ( ca.Type == AttributeType.Normal )
				{
					// The name is lowercased and split on hyphens, so "background-color" gives
					// prop1 "Background" and prop2 "color". Words past the third take no part in
					// the lookups below.
					string[] atts = ca.Keyword.ToLower().Split(new char[] { '-' });

					string prop1 = atts[0];
					if (prop1.Length > 0) prop1 = prop1[0].ToString().ToUpper() + prop1.Remove(0, 1);

					string prop2 = "";
					string prop3 = "";
					int zzz;
					string propName = "";

					for (zzz = 0; zzz < atts.Length; zzz++)
					{
						string at = atts[zzz];
						if (at.Length > 0)
						{
							string ex = at[0].ToString().ToUpper() + at.Remove(0, 1);
							propName += ex;
						}
						// prop2 and prop3 stay lowercase here, which is the form a sub-style's
						// SetProperty receives.
						if (zzz == 1) prop2 = at;
						else if (zzz == 2) prop3 = at;
					}

					// Attributes whose first word names a sub-style (e.g. background) are passed to that sub-style:
					PropertyDescriptor pd = TypeDescriptor.GetProperties(style)[prop1];
					object subModel = null;

					if ( pd != null )
					{
						subModel = pd.GetValue(style);

						if (subModel is ICssStyleAttribute)
						{
							// Invoking "SetProperty" on the specified model:
							BindingFlags flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.InvokeMethod;

							try
							{
								// The call goes through reflection, so an exception thrown inside
								// SetProperty arrives wrapped and is caught below like any other
								// failure.
								typeof(ICssStyleAttribute).InvokeMember("SetProperty", flags, null, subModel, new object[] { ca, prop2, prop3 });
							}
							catch
							{
								// A value the sub-style cannot take is recorded as unhandled
								// instead of stopping the rest of the list.
								style.AppendUnhandledAttribute(ca);
							}
						}
					}

					// Otherwise combine the words of the attribute name and look for a property of that name
					// on CssStyle, e.g. table-layout is TableLayout.
					if ( pd == null || !(subModel is ICssStyleAttribute) )
					{
						// The second and third words are capitalised here so that they join into a
						// property name.
						if (prop2.Length > 0) prop2 = prop2[0].ToString().ToUpper() + prop2.Remove(0, 1);
						if (prop3.Length > 0) prop3 = prop3[0].ToString().ToUpper() + prop3.Remove(0, 1);

						pd = TypeDescriptor.GetProperties(style)[prop1 + prop2 + prop3];
						if ( pd != null )
						{ 
							// For Color, Alignment
							try
							{
								style.SetProperty ( pd, ca );
								continue;
							}
							catch
							{
								style.AppendUnhandledAttribute(ca);
								continue;
							}
						}

						// With no matching property, the attribute is kept as unhandled.
						style.AppendUnhandledAttribute(ca);
					}
				}
			}
		}
		
		#region Private

        /// <summary>
        /// Text that is empty or only spaces is dropped. A word found lowercased in
        /// CssDefinitions.KeywordsHT becomes Keyword, "!important" in any case becomes Important,
        /// and anything else becomes String; the keyword check runs first.
        /// </summary>
        private static void CheckCurrentWord(ref ArrayList originalLex, string currentWord)
        {
             if (currentWord.Replace(" ", "").Length > 0)
            {
                if( CssDefinitions.KeywordsHT[currentWord.ToLower()] != null )
                    originalLex.Add(new Lex(LexType.Keyword, currentWord));
                else if (currentWord.Equals("!important", StringComparison.InvariantCultureIgnoreCase))
                    originalLex.Add(new Lex(LexType.Important, currentWord));
				else
                    originalLex.Add(new Lex(LexType.String, currentWord));
            }
        }

		/// <summary>
		/// Removes and returns the first lexeme, or null when the list is empty. Every parsing
		/// helper advances through the shared list this way.
		/// </summary>
		private static Lex GetNextLex ( ref ArrayList lex )
		{
			if ( lex.Count > 0 )
			{
				Lex l = ( Lex ) lex [ 0 ];
				lex.RemoveAt ( 0 );
				return l;
			}
			else return null;
		}

		/// <summary>
		/// Consumes one rule: the comments and at-blocks before it, the selector and the block.
		/// Each collected comment and at-block is followed by "|".
		/// </summary>
		private static void GetCssClass ( ref Hashtable styleClassNames, ref ArrayList lex )
		{
			Lex l = GetNextLex( ref lex );
			string className = "";

			// Get comments:
			string comments = "";
			string atBlock = "";
			// Lexemes before the selector that are neither String, Comment nor AtBlock are
			// dropped.
			while ( l != null && l.Type != LexType.String )
			{
				if ( l.Type == LexType.Comment )
				{
					comments = comments + l.Value + "|";
				}
				else if ( l.Type == LexType.AtBlock )
				{
					atBlock = atBlock + l.Value + "|";
				}
				l = GetNextLex ( ref lex );
			}

			if ( l != null )
			{
				className = l.Value;

				l = GetNextLex ( ref lex );
				// Selector words are joined with single spaces up to the opening brace, and
				// Keyword and Colon lexemes in between are dropped. If the list ends first, the
				// selector is discarded.
				while ( l != null && l.Type != LexType.LParen )
				{
					if ( l.Type == LexType.String )
						className = className + " " + l.Value;
					l = GetNextLex ( ref lex );
				}

                if (l != null)
                {
                    // Get multiple css styles:
                    string[] cssNames = className.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    // The block is parsed once and shared by every name in a comma list. For "h1,
                    // h2 {" the words "h1," and "h2" join as "h1, h2", which splits into "h1" and
                    // " h2" and is trimmed below.
                    ArrayList attributes = ParseCssAttributes(ref lex);

                    foreach (string name in cssNames)
                    {
                        className = name.Trim();
                        string CaseModified = className;

                        className = className.ToLower();

                        // Merge:
                        if (styleClassNames[className] != null)
                        {
                            // A selector seen before gets the new attributes appended after its
                            // earlier ones and keeps its first order number, comments and
                            // at-blocks.
                            Triplet tri = (Triplet)styleClassNames[className];
                            ((ArrayList)tri.Second).AddRange(attributes);
                        }
                        else
                        {
                            // The order is the table's count at insertion, so new selectors get 0,
                            // 1, 2 and so on. Each entry gets its own copy of the list, so a later
                            // merge into one selector leaves the others unchanged.
                            Triplet tri = new Triplet(new Pair(styleClassNames.Count, CaseModified), new ArrayList(attributes), new Pair(comments, atBlock));

                            styleClassNames[className] = tri;
                        }
                    }
                }
			}
		}

		#endregion

	}

	/// <summary>
	/// This is quick enough; no need to use reader to increase speed.
	/// </summary>
	internal class Lex
	{
		/// <summary>
		/// The kind and text of one lexeme, fixed at construction.
		/// </summary>
		private LexType		type;
		private string		val;

		public Lex(LexType type, string val)
		{
			this.type = type;
			this.val = val;
		}

		public LexType Type
		{
			get{ return this.type; }
		}

		public string Value
		{
			get{ return this.val; }
		}
	}
}
