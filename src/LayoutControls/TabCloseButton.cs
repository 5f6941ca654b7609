using System;
using System.Data; 
using System.Web; 
using System.Web.Security; 
using System.Web.UI; 
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts; 
using System.Web.UI.HtmlControls; 
using System.ComponentModel;

namespace Infragistics.Web.UI.LayoutControls
{
	/// <summary>
	/// Settings holder whose values live in the owning WebTab under short ids, so it keeps no state
	/// of its own; with a null owner every getter returns its default and every setter is ignored.
	/// </summary>
	public class TabCloseButton
	{
		private const int MaxAnimationDuration = 1500;

		private const string EnabledID = "TCB0";
		private const string CssClassID = "TCB1";
		private const string SizeCssClassID = "TCB2";
		private const string ImageUrlID = "TCB3";
		private const string HoverImageUrlID = "TCB4";
		private const string AnimationDurationID = "TCB5";
		/// <summary>
		/// These ids use the "TBS" prefix, not "TCB", so Reset and IsEmpty cannot reach them
		/// through "TCB" + i and handle indexes 6 and 7 by property instead.
		/// </summary>
		private const string ImageAltTextID = "TBS6";
		private const string ToolTipID	  = "TBS7";
			
		/// <summary>
		/// Must match the count of ids above: Reset and IsEmpty loop over exactly this many
		/// indexes.
		/// </summary>
		private	const int NumberOfProps	= 8;

		private WebTab _owner;

		internal TabCloseButton (WebTab owner)		
		{
			_owner = owner;
		}
		
		public override string ToString ()
		{
			if ( IsEmpty )
				return string.Empty;

			string text = SR.GetString( "LD_HasData" );
			return ( text != null && text.Length > 0 ? text : "(Has Data)" );
		}

		/// <summary>
		/// Gets/Sets if Close button can be displayed in the tab
		/// </summary>
		[LocalizedDescription("LD_TabCloseButton_P_Enabled")]
		[DefaultValue(false)]
		[NotifyParentProperty(true)]
		public bool Enabled
		{
			get 
			{ 
				// Presence is the flag: "1" when true, an empty string when false, so the default
				// leaves nothing stored.
				return GetValue( EnabledID ).Length > 0;
			}
			set
			{ 
				SetValue( EnabledID, value ? "1" : string.Empty );
			}
		} 		
		 
		/// <summary>
		/// Gets/Sets when normal state CSS class for the close button
		/// </summary>
		[LocalizedDescription("LD_TabCloseButton_P_CssClass")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		public string CssClass
		{
			get { return GetValue( CssClassID ); }
			set { SetValue( CssClassID, value ); }
		}

		/// <summary>
		/// Gets/Sets one of the two CSS classes for the close button that describes two button in the tab width: "L" or "S".
		/// The CSS class "L" is being applied when the tab is in Small state, otherwise - "S".
		/// </summary>
		[LocalizedDescription("LD_TabCloseButton_P_SizeCssClass")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		public string SizeCssClass
		{
			get { return GetValue( SizeCssClassID ); }
			set { SetValue( SizeCssClassID, value ); }
		}


		/// <summary>
		/// Gets/Sets image for the close button
		/// </summary>
		[LocalizedDescription("LD_TabCloseButton_P_ImageUrl")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		[UrlProperty]
		[Editor( typeof( System.Web.UI.Design.UrlEditor ), typeof( System.Drawing.Design.UITypeEditor ) )]
		public string ImageUrl
		{
			get { return GetValue( ImageUrlID ); }
			set { SetValue( ImageUrlID, value ); }
		}

		/// <summary>
		/// Gets/Sets image for the close button in hover mode
		/// </summary>
		[LocalizedDescription("LD_TabCloseButton_P_HoverImageUrl")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		[UrlProperty]
		[Editor( typeof( System.Web.UI.Design.UrlEditor ), typeof( System.Drawing.Design.UITypeEditor ) )]
		public string HoverImageUrl
		{
			get { return GetValue( HoverImageUrlID ); }
			set { SetValue( HoverImageUrlID, value ); }
		}		
		
		/// <summary>
		/// Gets/Sets the duration of the close button.
		/// An animation is built-in images of the close button.
		/// </summary>
		[LocalizedDescription("LD_TabCloseButton_P_AnimationDuration")]
		[DefaultValue(0)]
		[NotifyParentProperty(true)]
		public int AnimationDuration
		{
			get 
			{ 
				string res = GetValue( AnimationDurationID );	
				// An empty stored value reads as 0; the setter never stores "0", so default and
				// zero look the same.
				return (res.Length > 0 ? int.Parse( res, System.Globalization.CultureInfo.InvariantCulture ) : 0);
			}
			set 
			{ 
				string res = String.Empty;

				if ( value < 0 )
					value = 0;
 
				// Clamped to 0..1500, for example 2000 is stored as "1500" and -5 is cleared.
				if ( value > MaxAnimationDuration )
					value = MaxAnimationDuration;
					 
				if ( value != 0 )
					res = value.ToString( System.Globalization.CultureInfo.InvariantCulture);

				SetValue( AnimationDurationID, res );
			}
		}

		/// <summary>
		/// Gets/Sets the Alt text which is set to a close button
		/// </summary>
		[LocalizedDescription("LD_TabCloseButton_P_ImageAltText")]
		[DefaultValue("[Default]")]
		[NotifyParentProperty(true)]
		public string ImageAltText
		{
			// "[Default]" is a marker, resolved to localized text by GetAltText, not shown as is.
			get { return GetValue( ImageAltTextID, "[Default]" ); }
			set { SetValue( ImageAltTextID, value ); }
		}

		/// <summary>
		/// Gets/Sets the ToolTip which is set to a close button
		/// </summary>
		[LocalizedDescription("LD_TabCloseButton_P_ToolTip")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		public string ToolTip
		{
			get { return GetValue( ToolTipID ); }
			set { SetValue( ToolTipID, value ); }
		}		

		internal string GetValue( string id )
		{
			return ( _owner != null ? _owner.GetSubValue( id, string.Empty ) : string.Empty );
		}

		internal string GetValue( string id, string def )
		{
			return ( _owner != null ? _owner.GetSubValue( id, def ) : def );
		}
		
		internal void SetValue( string id,  string val )
		{
			if ( _owner != null )
				_owner.SetSubValue( id, val );
		}
		

		internal string GetAltText()
		{
			string x = ImageAltText;

			// Only the exact marker is replaced; any other text, including an empty string, is
			// used as given.
			if ( x.Equals( "[Default]" ) )
			{				
				x = SR.GetString( "LD_TabCloseButton_AltText" );
				// Falls back to "Close" when the resource is missing or empty.
				return ( x != null && x.Length > 0 ? x : "Close" );
			}

			return x;
		}

		/// <summary>
		/// Resets properties which belong TabCloseButton class to a default value. 
		/// </summary>
		public void Reset()
		{
			if ( _owner == null )
				return;

			// Indexes 0..5 are cleared through "TCB" + i; 6 and 7 are reset through their
			// properties because their ids differ and alt text defaults to the marker, not to
			// empty.
			for ( int i = 0; i < NumberOfProps; i++ )
				if ( i == 6 )
				{
					// ImageAltText is not empty
					if ( !ImageAltText.Equals( "[Default]" ) )
					{
						// Reset
						ImageAltText = "[Default]";
					}
				}
				else if ( i == 7 )
				{
					// Clearing only when set avoids writing to the owner for values already at
					// default.
					if ( ToolTip.Length > 0 )
						ToolTip = string.Empty;
				}
				else if ( GetValue("TCB" + i).Length > 0 )
							SetValue("TCB" + i, string.Empty);				
		}

		/// <summary>
		/// If all properties are equal to the default state, the function returns true, otherwise - false
		/// </summary>
		[Browsable (false)]
		[DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
		public bool IsEmpty
		{
			get
			{
				if ( _owner == null )
					return true;

				// Mirrors Reset: any non-default value, including alt text other than the marker,
				// makes the object non-empty.
				for ( int i = 0; i < NumberOfProps; i++ )				
				{
					// ImageAltText is not empty
					if ( i == 6 )
					{
						if ( !ImageAltText.Equals( "[Default]" ) )
							return false;
					}
					else if ( i == 7 )
					{
						if ( ToolTip.Length > 0 )
							return false;
					}
					else if ( GetValue( "TCB" + i ).Length > 0 )
						return false;				
				}

				return true;
			}
		}
	}
}
