/*
 * Holds the parts of a CSS background: attachment, repeat, colour, image and a list of positions,
 * each with its own important flag. LoadAttributes calls SetProperty with either one longhand such
 * as background-color or the background shorthand. ToString writes the set parts back as CSS, and
 * MergeWith overlays another instance's set parts onto this one.
 */
namespace Infragistics.Documents.Reports
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.Text;

	/// <summary>
	/// Summary description for CssBackground.
	/// </summary>
	internal class CssBackground : ICssStyleAttribute
	{
		#region Private Members
		/// <summary>
		/// There is one flag per longhand part. overallImportant records "!important" on the
		/// shorthand and is written only when ToString emits the combined form.
		/// </summary>
		private bool attachmentImportant;
		private bool colorImportant;
		private bool imageImportant;
		private bool positionsImportant;
		private bool repeatImportant;
		private bool overallImportant;

		private BackgroundAttachment attachment;
		private BackgroundRepeat repeat;
		/// <summary>
		/// Positions accumulate: each position value is appended without clearing earlier entries.
		/// </summary>
		private ArrayList positions = new ArrayList();
		private Color color;
		private string image;
		#endregion // Private Members

		#region Constructor
		public CssBackground()
		{
			
		}
		#endregion // Constructor

		#region ICssStyleAttribute Members

		/// <summary>
		/// A non-empty prop2 selects one part. An empty prop2 means the shorthand, whose words are
		/// each matched to a part by trial parsing.
		/// </summary>
		public void SetProperty(Infragistics.Documents.Reports.CssAttribute attribute, string prop2, string prop3)
		{
			string val = attribute.Value;
			if ( prop2.Length > 0 )
			{
				bool importantThis = attribute.Important;
				if ( prop2 == "color" )
				{
					try
					{
						// The important flag is set before parsing, so it stays set even if no
						// colour is recognised.
						this.colorImportant = importantThis;
						this.color = System.Drawing.ColorTranslator.FromHtml( val );
					}
					catch
					{
						// Falls back to a colour looked up by name when the HTML form cannot be
						// parsed.
						try
						{
							this.color = System.Drawing.Color.FromName( val );
						}
						catch
						{

						}
					}
				}
				else if ( prop2 == "image" )
				{
					// " url(Img.png)" becomes "img.png": the value is lowercased, the url wrapper
					// and any semicolon are removed, and leading spaces are trimmed.
					this.image = val.ToLower().Replace("url(","").Replace(")","").Replace(";","");

					while ( this.image.StartsWith(" ") )
						this.image = this.image.Remove(0,1);

					this.imageImportant = importantThis;
				}
				else if ( prop2 == "position" )
				{
					// Each word is tried as a BackgroundPosition keyword, then as a Unit such as
					// "10px"; words matching neither are ignored.
					string[] vals = val.Split(new char[]{' '});

					foreach ( string v in vals )
					{
						string s = v.Replace(" ","");
						if ( s.Length > 0 )
						{
							try
							{
								positions.Add( Enum.Parse(typeof(BackgroundPosition), s, true) );
							}
							catch
							{
								try
								{
                                    positions.Add(System.Web.UI.WebControls.Unit.Parse(s.ToString()));
								}
								catch
								{

								}
							}

						}
					}

					this.positionsImportant = importantThis;
				}
				else if ( prop2 == "attachment" )
				{
					// A value that does not parse throws here, and LoadAttributes catches it and
					// records the attribute as unhandled.
					attachment = (BackgroundAttachment)Enum.Parse( typeof(BackgroundAttachment), val, true);
					this.attachmentImportant = importantThis;
				}
				else if ( prop2 == "repeat" )
				{
					// Hyphens become underscores so that a hyphenated keyword can match an
					// underscored member name.
					repeat = (BackgroundRepeat)Enum.Parse( typeof(BackgroundRepeat), val.Replace("-","_"), true);
					this.repeatImportant = importantThis;
				}
			}
			else
			{
				this.overallImportant = attribute.Important;
				string[] vals = val.Split(new char[]{' '});

				foreach ( string v in vals )
				{
					// In s, hyphens become underscores so that "no-repeat" can match an enum
					// member. The url test below looks at s, but the image is taken from the
					// original word.
					string s = v.Replace(" ","").Replace("-","_");

					if ( s.Length > 0 )
					{
						if ( s.IndexOf("url") > -1 )
						{
							this.image = v.Replace(" ","").ToLower().Replace("url(","").Replace(")","").Replace(";","");

							while ( this.image.StartsWith(" ") )
								this.image = this.image.Remove(0,1);
						}
						else
						{
							// Each word goes through a fixed order of tries: position, attachment,
							// repeat, HTML colour, then known colour name. It takes the first that
							// parses, so a word valid for two parts is applied only to the earlier
							// one.
							try
							{
								positions.Add( Enum.Parse(typeof(BackgroundPosition), s, true) );
							}
							catch
							{
								try
								{
									attachment = (BackgroundAttachment)Enum.Parse(typeof(BackgroundAttachment), s, true);
								}
								catch
								{
									try
									{
										repeat = (BackgroundRepeat)Enum.Parse(typeof(BackgroundRepeat), s, true);
									}
									catch 
									{
										try
										{
											color = System.Drawing.ColorTranslator.FromHtml( s );
										}
										catch
										{
											// The fallback uses this part only, and only when it
											// is a known colour name.
											System.Drawing.Color named = System.Drawing.Color.FromName(s);
											if ( named.IsKnownColor )
												color = named;
										}
									}
								}
							}
						}
					}
				}
			}
		}

		#endregion

		#region Public
		/// <summary>
		/// Writes one combined background line only when all five parts are set. Otherwise it
		/// writes one longhand line per set part, each with " !important" when that part's own flag
		/// is set. Every line starts with a tab and ends with ";\r\n".
		/// </summary>
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();

			if ( attachment		   != BackgroundAttachment.NotSet &&
				 color			   != Color.Empty &&
				 repeat			   != BackgroundRepeat.NotSet &&
				 positions.Count   > 0 &&
				 image			   != null &&
				 image.Length	   > 0 )
			{
				// An image of "none" is written bare; any other image is wrapped in url(...).
				string im = image.Equals( "none", StringComparison.InvariantCultureIgnoreCase ) ? image : " url(" + image + ")";
				sb.Append("\tbackground:" + System.Drawing.ColorTranslator.ToHtml ( color ) + im + " " + this.repeat.ToString().Replace("_","-") + " " + attachment.ToString() + " ");

				foreach ( object o in positions )
				{
					sb.Append(o.ToString().ToLower() + " ");
				}

				if ( overallImportant )
					sb.Append( "!important" );

				sb.Append(";\r\n");
			}
			else
			{
				if ( attachment != BackgroundAttachment.NotSet )
				{
					sb.Append("\tbackground-attachment:" + attachment.ToString().ToLower());
					if ( attachmentImportant )
						sb.Append( " !important" );

					sb.Append(";\r\n");
				}

				if ( color != Color.Empty )
				{
					sb.Append("\tbackground-color:" + System.Drawing.ColorTranslator.ToHtml ( color));
					if ( colorImportant )
						sb.Append( " !important" );

					sb.Append(";\r\n");
				}

				if ( repeat != BackgroundRepeat.NotSet )
				{
					sb.Append("\tbackground-repeat:" + repeat.ToString().Replace("_","-").ToLower());
					if ( repeatImportant )
						sb.Append( " !important" );

					sb.Append(";\r\n");
				}

				// Goes through the Positions property, which recreates the list if it was set to
				// null.
				if ( this.Positions.Count > 0 )
				{
					sb.Append("\tbackground-position:");
					foreach ( object o in this.Positions )
					{
						sb.Append(o.ToString().ToLower() + " ");
					}

					if ( positionsImportant )
						sb.Append( " !important" );
					sb.Append(";\r\n");
				}

				if ( image != null && image.Length > 0 )
				{
					if ( image.Equals( "none", StringComparison.InvariantCultureIgnoreCase ) )
					{
						sb.Append("\tbackground-image:" + image);
					}
					else
					{
						sb.Append("\tbackground-image: url(" + image + ")");
					}
					
					if ( imageImportant )
						sb.Append( " !important" );
					sb.Append(";\r\n");
				}
			}

			return sb.ToString();
		}

		public BackgroundAttachment Attachment
		{
			get { return this.attachment; }
			set { this.attachment = value; }
		}

		public Color Color
		{
			get { return this.color; }
			set { this.color = value; }
		}

		public string Image
		{
			get { return this.image; }
			set { this.image = value; }
		}

		public ArrayList Positions
		{
			get 
			{ 
				if ( this.positions == null )
					this.positions = new ArrayList();

				return this.positions; 
			}
			set { this.positions = value; }
		}

		public BackgroundRepeat Repeat
		{
			get { return this.repeat; }
			set { this.repeat = value; }
		}

		public bool HasBackgroundColor
		{
			get 
			{
				return !this.Color.IsEmpty; 
			}
		}

		public bool HasBackgroundImage
		{
			get 
			{
				// An image of "none" counts as no image.
				return this.Image != null && this.Image.Length > 0 && !this.Image.Equals( "none", StringComparison.InvariantCultureIgnoreCase );
			}
		}

		/// <summary>
		/// Merges a set of background properties together. This css background overrides any background property settings.
		/// </summary>
		/// <param name="background"></param>
		/// <returns></returns>
		public void MergeWith( CssBackground background )
		{
			// Only parts set on the other background override; unset parts keep this one's values.
			// The positions field takes the other's list object itself, so later changes to either
			// list show in both.
			if ( background.Attachment != BackgroundAttachment.NotSet )
				this.Attachment = background.Attachment;

			if ( !background.Color.IsEmpty )
				this.Color = background.Color;

			if ( background.Image != null && background.Image.Length > 0 )
				this.Image = background.Image;

			if ( background.Positions.Count > 0 )
				this.positions = background.Positions;

			if ( background.Repeat != BackgroundRepeat.NotSet )
				this.Repeat = background.Repeat;
		}

		#endregion
	}


}
